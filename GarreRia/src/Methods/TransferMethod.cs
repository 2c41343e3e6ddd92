/*
 * Moves a float amount between two wallets named by code strings. Source and Dest are both plain
 * strings, and the codes are documented on Source.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class TransferMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "transfer.ashx";

        [URLParam("amount", Required = true)]
        public float Amount { get; set; }

        /// <summary>
        /// main | sportsbook
        /// </summary>
        [URLParam("source", Required = true)]
        public string Source { get; set; }

        [URLParam("dest", Required = true)]
        public string Dest { get; set; }
    }
}
