/*
 * Parameterless token request for the member's bank cards, answered by BankCardListResponse.
 */
namespace GarreRia.Methods
{
    public class GetBankCardListMethod : NetMethodBaseWithToken<BankCardListResponse>
    {
        public override string Module => "bankcardlist.ashx";
    }
}
