/*
 * Parameterless token request to outbanklist.ashx, answered by a BankListResponse.
 */
namespace GarreRia.Methods
{
    public class GetOutBankListMethod : NetMethodBaseWithToken<BankListResponse>
    {
        public override string Module => "outbanklist.ashx";
    }
}
