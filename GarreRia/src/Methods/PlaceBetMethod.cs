/*
 * Posted sports request that places bets, sending the selections, the stake amounts and the single
 * flag as post parameters, and answered as raw JSON.
 */
namespace GarreRia.Methods
{
	using System.Collections.Generic;
    using GarreRia.Models;
    using GarreRia.Attributes;
    using Newtonsoft.Json.Linq;

    public class PlaceBetMethod : NetMethodBase<JObject>
	{
		public override string Module => "/zh-cn/serv/placebet";

        public override MethodEnum MethodType => MethodEnum.SPORT;
        public override bool PostEnable => true;

        /// <summary>
        /// 赔率
        /// </summary>
        [PostParam("ep", Required = true)]
        public  List<BetOddsModel> Bets { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        [PostParam("am", Required = true)]
        public  List<float> Chips { get; set; }

        /// <summary>
        /// A false value is still sent, since only null values are ever dropped or replaced.
        /// </summary>
        [PostParam("is", Required = true)]
        public bool Single { get; set; }
    }
}
