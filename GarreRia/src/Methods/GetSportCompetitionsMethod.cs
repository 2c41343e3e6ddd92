/*
 * Posted sports request for the competitions list, built from program, date index, display, sport
 * list, page type and bet-type parameters, and answered as raw JSON.
 */
namespace GarreRia.Methods
{
    using System.Collections.Generic;
    using GarreRia.Attributes;
    using GarreRia.Models;
    using Newtonsoft.Json.Linq;

    public class GetSportCompetitionsMethod : NetMethodBase<JObject>
    {
        public override string Module => "/zh-cn/serv/getcomps";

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

        [PostParam("dv", Required = true)]
        public int DisplayType { get; set; }

        /// <summary>
        /// Required, so a null list is sent as an empty string rather than left out.
        /// </summary>
        [PostParam("sid", Required = true)]
        public List<int> SportIds { get; set; }


        [PostParam("pt", Required = true)]
        public int PageType { get; set; }

        /// <summary>
        /// 玩法 1 | 4 | 5
        /// </summary>
        [PostParam("ubt", Required = true)]
        public string OddsUiBetType { get; set; }

    }
}
