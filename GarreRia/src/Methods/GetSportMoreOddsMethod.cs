namespace GarreRia.Methods
{
	using GarreRia.Attributes;
	using Newtonsoft.Json.Linq;

	/// <summary>
	/// Posted sports request for more odds on one event, sending first-load, in-play and parlay
	/// flags, the odds type, the bet type, a version and PageCount, which is sent as "tz" and
	/// defaults to 480. Version is marked optional, but as an int it is never null, so it is always
	/// sent.
	/// </summary>
	public class GetSportMoreOddsMethod : NetMethodBase<JObject>
	{
		public override string Module => "/zh-cn/serv/getamodds";
        public override MethodEnum MethodType => MethodEnum.SPORT;
        public override bool PostEnable => true;

        /// <summary>
        /// 赛事ID
        /// </summary>
        [PostParam("eid", Required = true)]
        public string EventId { get; set; }

        /// <summary>
        /// 首次加载：是
        /// </summary>
        [PostParam("ifl", Required = true)]
        public bool IsFirstLoad { get; set; }

        /// <summary>
        /// 是否滚球
        /// </summary>
        [PostParam("iip", Required = true)]
        public bool IsInPlay { get; set; }

        /// <summary>
        /// Both true and false are sent; only null values are dropped.
        /// </summary>
        [PostParam("isp", Required = true)]
        public bool IsInParlay { get; set; }

        [PostParam("ot", Required = true)]
        public int OddsType { get; set; }


        [PostParam("ubt", Required = true)]
        public string OddsUiBetType { get; set; }

        /// <summary>
        /// 未知
        /// </summary>
        [PostParam("v", Required = false)]
        public int Version { get; set; }

        /// <summary>
        /// 时间偏移
        /// </summary>
        [PostParam("tz", Required = true)]
        public int PageCount { get; set; } = 480;
    }
}
