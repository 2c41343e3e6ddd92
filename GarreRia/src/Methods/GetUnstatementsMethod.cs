/*
 * Posted form request for unsettled bet history that sends operator code, time offset, theme and
 * token as URL parameters. It uses the same defaults as the settled request but defines no form
 * fields.
 */
namespace GarreRia.Methods
{
	using GarreRia.Attributes;

	public class GetUnStatementsMethod : NetMethodBase
	{
		public override string Module => "/zh-cn/my-account/statement/betting-history/sports/unsettled-bets";

        public override MethodEnum MethodType => MethodEnum.SPORTHISTORY;
        public override bool PostEnable => true;
        public override bool FormEnable => true;

        [URLParam("opcode", Required = true)]
		public string OpCode { get; set; } = "IXDAZA";

		[URLParam("tzoff", Required = true)]
		public int TzOff { get; set; } = 480;

		[URLParam("theme", Required = true)]
		public string Theme { get; set; } = "ixdaza";

        /// <summary>
        /// Left null, the token goes out as an empty "q" value.
        /// </summary>
        [URLParam("q", Required = true)]
        public string Token { get; set; }
    }
}
