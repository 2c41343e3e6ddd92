/*
 * Sets the odds display type on the SPORT side. PostEnable is true and OddsType is tagged as a
 * PostParam rather than a URL parameter; the answer is a raw JObject.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;
    using Newtonsoft.Json.Linq;

    public class UpdSettingsMethod : NetMethodBase<JObject>
    {
        public override string Module => "/zh-cn/serv/updsettings";

        public override MethodEnum MethodType => MethodEnum.SPORT;
        public override bool PostEnable => true;

        /// <summary>
        /// 赔率类型 1 欧洲盘 | 2 香港盘 | 3 马来盘 | 4 印尼盘
        /// </summary>
        [PostParam("ot", Required = true)]
        public int OddsType { get; set; }
    }
}
