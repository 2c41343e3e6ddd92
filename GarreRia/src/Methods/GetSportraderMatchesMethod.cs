/*
 * Uses the plain NetMethodBase with no token and reads the answer into LMTMatchSourceJoin.
 */
namespace GarreRia.Methods
{
    using GarreRia.Models;

    /// <summary>
    /// 赛事与直播动画的对照表, 登录前调用
    /// </summary>
    public class GetSportraderMatchesMethod : NetMethodBase<LMTMatchSourceJoin>
    {
        public override string Module => "sportradermatches.ashx";
    }
}
