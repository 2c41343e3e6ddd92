/*
 * Sports request to the sports page that carries one "sni" URL parameter and overrides the base
 * referer with its own fixed value.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;
    using Newtonsoft.Json.Linq;

    public class LoginSportMethod : NetMethodBase
    {
        public override string Module => "/zh-cn/sports";

        public override bool UseMineURL => false;

        [URLParam("sni", Required = true)]

        public string Sni { get; set; }

        public override MethodEnum MethodType => MethodEnum.SPORT;


        public override string Referer => "http://www.ixdaza.example/zh-cn/sportsbook/";
    }
}
