/*
 * Sends a new message with a required title and content. The bracketed prefix documented on Title
 * is not built here, so the caller composes it.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class SendMessageMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "sendmessage.ashx";

        /// <summary>
        /// [类型]标题
        /// </summary>
        [URLParam("title", Required = true)]
        public string Title { get; set; }

        [URLParam("content", Required = true)]
        public string Content { get; set; }
    }
}
