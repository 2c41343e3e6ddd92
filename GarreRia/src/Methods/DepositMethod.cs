/*
 * Deposit request that sends mode, amount and bank type as URL parameters, together with the
 * inherited token, member name and client type.
 */
namespace GarreRia.Methods
{
	using GarreRia.Attributes;

	public class DepositMethod : NetMethodBaseWithToken<DepositReponse>
    {
        public override string Module => "deposit.ashx";

        [URLParam("mode", Required = true)]
		public int Mode { get; set; } 

		[URLParam("amount", Required = true)]
		public float Amount { get; set; }

		[URLParam("banktype", Required = true)]
		public int BankType { get; set; }
	}
}
