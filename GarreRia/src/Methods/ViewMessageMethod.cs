/*
 * Opens one received message by id; the response carries only the message's subject and body.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class ViewMessageMethod : NetMethodBaseWithToken<ViewMessageResponse>
    {
        public override string Module => "viewmessage.ashx";

        [URLParam("messageid", Required = true)]
        public int MessageId { get; set; }
    }
}
