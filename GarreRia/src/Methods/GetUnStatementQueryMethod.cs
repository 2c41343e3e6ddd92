/*
 * Sports request for unsettled bet history, with no parameters of its own and no typed result.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;
    using Newtonsoft.Json.Linq;

    public class GetUnStatementQueryMethod : NetMethodBase
    {
        public override string Module => "/zh-cn/my-account/statement/betting-history/sports/unsettled-bets";

        public override MethodEnum MethodType => MethodEnum.SPORT;
    }
}
