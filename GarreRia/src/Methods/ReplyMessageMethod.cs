/*
 * Posts a reply to replymessage.ashx, naming the message to answer by its integer Id and carrying
 * the reply text in Message.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class ReplyMessageMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "replymessage.ashx";

        [URLParam("id", Required = true)]
        public int Id { get; set; }

        [URLParam("message", Required = true)]
        public string Message { get; set; }
    }
}
