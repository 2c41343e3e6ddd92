/*
 * Detail of a received message: the "subject" and "message" strings, without the id or reply
 * fields of the outbox view.
 */
namespace GarreRia.Methods
{
    using Newtonsoft.Json;

    public class ViewMessageResponse : ResponseBase
    {
        [JsonProperty("subject")]
        public string Subject { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
