/*
 * Withdraws a float amount to the card chosen by BankCardId, the same kind of id that
 * DeleteBankCardMethod takes.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class WithdrawalMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "withdrawal.ashx";

        [URLParam("amount", Required = true)]
        public float Amount { get; set; }

        [URLParam("bankcardid", Required = true)]
        public int BankCardId { get; set; }
    }
}
