/*
 * Posted sports request for a page of odds. It combines program, date index, display, paging,
 * in-play, parlay, odds-type and bet-type parameters with sport, competition and version ID lists.
 * DisplayType defaults to -1 and PageCount, sent as "tz", defaults to 480.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;
    using GarreRia.Models;
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;

    public class GetSportOddsMethod : NetMethodBase<JObject>
	{
		public override string Module => "/zh-cn/serv/getodds";
        public override MethodEnum MethodType => MethodEnum.SPORT;
        public override bool PostEnable => true;

		/// <summary>
		/// 赛事ID
		/// </summary>
		[PostParam("pid", Required = true)]
        public int ProgrammeId { get; set; }

		/// <summary>
		/// 时间索引
		/// </summary>
		[PostParam("dc", Required = true)]
        public object DateIndex { get; set; }

        /// <summary>
        /// Sent as -1 unless a caller sets another value.
        /// </summary>
        [PostParam("dv", Required = true)]
        public int DisplayType { get; set; } = -1;

        /// <summary>
        /// 时间偏移
        /// </summary>
        [PostParam("tz", Required = true)]
        public int PageCount { get; set; } = 480;

		/// <summary>
		/// 首次加载：否
		/// </summary>
		[PostParam("ifl", Required = true)]
        public bool IsFirstLoad { get; set; }

        /// <summary>
        /// 是否滚球
        /// </summary>
        [PostParam("iip", Required = true)]
        public bool IsInplay { get; set; }


        /// <summary>
        /// 投注投注中包串关支持
        /// </summary>
        [PostParam("ipf", Required = true)]
        public bool IPF { get; set; }

        /// <summary>
        /// 赔率
        /// </summary>
        [PostParam("ot", Required = true)]
        public int OddsType { get; set; }

		/// <summary>
		/// 页码
		/// </summary>
		[PostParam("pn", Required = true)]
        public int PageNumber { get; set; }

		[PostParam("pt", Required = true)]
        public int PageType { get; set; }

        /// <summary>
        /// 排序方式 
        /// </summary>
        [PostParam("sb", Required = false)]
        public object SortBy { get; set; }

        /// <summary>
        /// 玩法 1 | 4 | 5
        /// </summary>
        [PostParam("ubt", Required = true)]
        public string OddsUiBetType { get; set; }

        /// <summary>
        /// 未知
        /// </summary>
        [PostParam("cid", Required = false)]
        public List<int> CompetitionIds { get; set; }

        /// <summary>
        /// Required, so a null list is sent as an empty string. The optional sort value and
        /// competition-ID list above are instead left out when they are null.
        /// </summary>
        [PostParam("sid", Required = true)]
        public List<int> SportIds { get; set; }

		/// <summary>
		/// Optional, so leaving Versions null drops the "v" parameter entirely instead of sending
		/// an empty value.
		/// </summary>
		[PostParam("v", Required = false)]
        public List<int> Versions { get; set; }
    }
}
