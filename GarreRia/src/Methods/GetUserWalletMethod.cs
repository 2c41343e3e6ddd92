/*
 * Balance query for one wallet, named by a required code string. GetUserWalletResponse echoes the
 * code back together with the balance.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class GetUserWalletMethod : NetMethodBaseWithToken<GetUserWalletResponse>
    {
        public override string Module => "userwallet.ashx";

        /// <summary>
        /// main | hold | sportsbook
        /// </summary>
        [URLParam("walletcode", Required = true)]
        public string WalletCode { get; set; }
    }
}
