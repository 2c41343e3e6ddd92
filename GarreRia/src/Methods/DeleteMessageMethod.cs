/*
 * Request to deletemessage.ashx that picks the message by integer id. Type selects which box the
 * message is removed from, using the two values documented on the property.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class DeleteMessageMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "deletemessage.ashx";

        /// <summary>
        /// 1 收件箱, 2 发件箱
        /// </summary>
        [URLParam("type", Required = true)]
        public int Type { get; set; }

        [URLParam("messageid", Required = true)]
        public int MessageId { get; set; }
    }
}
