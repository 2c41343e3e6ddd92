/*
 * Posted sports request for the menu that returns a typed menu model instead of raw JSON. It sends
 * the program ID and the data version as post parameters.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;
    using GarreRia.Models;
    using Newtonsoft.Json.Linq;

    public class GetSportMenuMethod : NetMethodBase<SportMenuModel>
	{

		public override string Module => "/zh-cn/serv/getmenu";
        public override MethodEnum MethodType => MethodEnum.SPORT;
        public override bool PostEnable => true;

        /// <summary>
        /// 赛事ID
        /// </summary>
        [PostParam("pid", Required = true)]
        public int Pid { get; set; }

        /// <summary>
        /// 数据版本号
        /// </summary>
        [PostParam("v", Required = true)]
        public int Version { get; set; }
    }
}
