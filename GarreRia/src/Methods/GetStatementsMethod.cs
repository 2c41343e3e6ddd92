/*
 * Posted form request for settled bet history. URL parameters give the operator code, time offset,
 * theme and token, and form parameters carry hidden postback fields, a date range and a button
 * value. The hidden-field defaults are fixed strings sent as they stand.
 */
namespace GarreRia.Methods
{
	using GarreRia.Attributes;

	public class GetStatementsMethod : NetMethodBase
	{
		public override string Module => "/zh-cn/my-account/statement/betting-history/sports/settled-bets";
        public override MethodEnum MethodType => MethodEnum.SPORTHISTORY;
        public override bool PostEnable => true;
        public override bool FormEnable => true;

        [URLParam("opcode", Required = true)]
		public string OpCode { get; set; } = "IXDAZA";

		[URLParam("tzoff", Required = true)]
		public int TzOff { get; set; } = 480;

		[URLParam("theme", Required = true)]
		public string Theme { get; set; } = "ixdaza";

		[URLParam("q", Required = true)]
		public string Token { get; set; }

		[FormParam("__EVENTTARGET", Required = true)]
		public string EVENTTARGET { get; set; } = "ctl00$Content$ctl00";

		/// <summary>
		/// Empty by default but still sent as an empty field, like any null required value, since
		/// required parameters are never dropped.
		/// </summary>
		[FormParam("__EVENTARGUMENT", Required = true)]
		public string EVENTARGUMENT { get; set; } = "";

		[FormParam("__VIEWSTATE", Required = true)]
		public string VIEWSTATE { get; set; } = "/wEPDwUKMTM0MDE5MTkwMGRkJwgEYMsWzG7ETLfcI3jq2VfqH+bTxQW1KnH0JXiUBhA=";

		[FormParam("__VIEWSTATEGENERATOR", Required = true)]
		public string VIEWSTATEGENERATOR { get; set; } = "AB3F76D7";

		[FormParam("__EVENTVALIDATION", Required = true)]
		public string EVENTVALIDATION { get; set; } = "/wEdAAcBV9ZGzoZjX7xkP2aHY4nKMrwsYgAeyKYqyUxBtrTwsoW4VAFYYhrxhj8+iCxahmRlpXpjOfrexs6nlMZ/NFE4AMb440XMHo1JRRqJUFI1JsWqI4mTaV40d2sdAs7wKlZQHwczUKbESpbqeGh1O34CKEtpq1HqloLWNAE32sxlzdumuz+gCeIyVHSP5FujUbU=";

		/// <summary>
		/// The date strings go out exactly as the caller formats them; left null, they are sent as
		/// empty strings.
		/// </summary>
		[FormParam("ctl00$Content$inputFromDatePicker", Required = true)]
		public string FromDate { get; set; }

		[FormParam("ctl00$Content$inputToDatePicker", Required = true)]
		public string ToDate { get; set; }

		[FormParam("ctl00$Content$Todaydate0", Required = true)]
		public string Todaydate { get; set; }

		[FormParam("daysInput", Required = true)]
		public string DaysInput { get; set; } = "";

		[FormParam("ctl00$Content$TopKey", Required = true)]
		public string TopKey { get; set; } = "statement";

		/// <summary>
		/// As an int it is always sent, with 0 unless a caller sets it.
		/// </summary>
		[FormParam("ctl00$Content$InputButn", Required = true)]
		public int InputButn { get; set; }
	}
}
