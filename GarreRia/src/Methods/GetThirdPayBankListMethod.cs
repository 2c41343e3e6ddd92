/*
 * Token-authenticated request for the third-party payment bank list, answered by a
 * BankListResponse.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class GetThirdPayBankListMethod : NetMethodBaseWithToken<BankListResponse>
    {
        public override string Module => "thirdpaybanklist.ashx";
    }
}
