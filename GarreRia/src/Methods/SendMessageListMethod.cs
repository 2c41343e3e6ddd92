/*
 * Lists sent messages into MessageListResponse. Paging is by record offset with a default PageSize
 * of 20, so the second page starts at PageIndex 20.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class SendMessageListMethod : NetMethodBaseWithToken<MessageListResponse>
    {
        public override string Module => "sendmessagelist.ashx";

        /// <summary>
        /// 记录偏移, 不是页码
        /// </summary>
        [URLParam("pageindex", Required = true)]
        public int PageIndex { get; set; }

        [URLParam("pagesize", Required = true)]
        public int PageSize { get; set; } = 20;
    }
}
