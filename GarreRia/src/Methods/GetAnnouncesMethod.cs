/*
 * Requests the announcements page by path, with MethodType set to SPORT and no typed response.
 */
namespace GarreRia.Methods
{
    /// <summary>
    /// 公告页面 (HTML)
    /// </summary>
    public class GetAnnouncesMethod : NetMethodBase
    {
        public override string Module => "/zh-cn/announcements";

        public override MethodEnum MethodType => MethodEnum.SPORT;
    }
}
