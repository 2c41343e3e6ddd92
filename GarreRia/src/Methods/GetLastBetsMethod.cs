/*
 * Sports request for recent bets, answered as raw JSON.
 */
namespace GarreRia.Methods
{
    using Attributes;
    using Newtonsoft.Json.Linq;

    public class GetLastBetsMethod : NetMethodBase<JObject>
    {
        public override string Module => "/zh-cn/serv/getbets";
        public override MethodEnum MethodType => MethodEnum.SPORT;


        /// <summary>
        /// As a long this value is never null, so it is always sent, even when it is 0.
        /// </summary>
        [URLParam("_", Required = true)]
        public long SecondTimeZone { get; set; }

    }
}
