/*
 * Non-posted sports request for the balance, with no typed result. Its single URL parameter is
 * sent under the name "_".
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// 获取体育余额
    /// </summary>
    public class GetSportBalanceMethod : NetMethodBase
    {
        public override string Module => "/zh-cn/serv/getbalance";
        public override MethodEnum MethodType => MethodEnum.SPORT;

        [URLParam("_", Required = true)]
        public long SecondTimeZone { get; set; }

    }
}
