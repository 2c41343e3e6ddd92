/*
 * Parameterless token request to topspeedpaybanklist.ashx, answered by the same BankListResponse
 * type as GetOutBankListMethod.
 */
namespace GarreRia.Methods
{
    public class GetTopSpeedPayBankListMethod : NetMethodBaseWithToken<BankListResponse>
    {
        public override string Module => "topspeedpaybanklist.ashx";
    }
}
