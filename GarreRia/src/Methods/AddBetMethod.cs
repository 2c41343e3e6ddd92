/*
 * Describes a posted sports request that adds bet selections, sending the bet list and the single
 * flag as post parameters.
 */
namespace GarreRia.Methods
{
    using System.Collections.Generic;
    using GarreRia.Attributes;
    using Newtonsoft.Json.Linq;
    using GarreRia.Models;

    public class AddBetMethod : NetMethodBase<JObject>
    {
        public override string Module => "/zh-cn/serv/addbs";

        public override MethodEnum MethodType => MethodEnum.SPORT;
        public override bool PostEnable => true;

        /// <summary>
        /// 赔率
        /// </summary>
        [PostParam("ep", Required = true)]
        public List<BetOddsModel> Bets { get; set; }

        /// <summary>
        /// A false value is still sent, since only null values are ever dropped or replaced.
        /// </summary>
        [PostParam("is", Required = true)]
        public bool Single { get; set; }
    }
}
