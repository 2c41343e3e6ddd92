/*
 * Parameterless token request for the withdrawal limits, answered by WithdrawalSettingResponse.
 */
namespace GarreRia.Methods
{
    public class WithdrawalSettingMethod : NetMethodBaseWithToken<WithdrawalSettingResponse>
    {
        public override string Module => "withdrawalsetting.ashx";
    }
}
