/*
 * Request to deletebankcard.ashx that names the card by its integer id, sent as a required URL
 * parameter.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class DeleteBankCardMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "deletebankcard.ashx";

        [URLParam("bankcardid", Required = true)]
        public int BankCardId { get; set; }
    }
}
