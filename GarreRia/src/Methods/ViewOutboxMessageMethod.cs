/*
 * Opens one sent message by id and returns a ViewOutboxMessageResponse, which includes the
 * replies.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class ViewOutboxMessageMethod : NetMethodBaseWithToken<ViewOutboxMessageResponse>
    {
        public override string Module => "viewoutboxmessage.ashx";

        [URLParam("messageid", Required = true)]
        public int MessageId { get; set; }
    }
}
