/*
 * Detail of a sent message. It holds the id, subject, body, the add time as a raw string, whether
 * a reply is allowed, and the "replylist" thread as MessageOutBoxModel entries. IsCanReply is read
 * as a bool, unlike the integer flags in other responses.
 */
namespace GarreRia.Methods
{
    using System.Collections.Generic;
    using GarreRia.Models;
    using Newtonsoft.Json;

    public class ViewOutboxMessageResponse : ResponseBase
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("subject")]
        public string Subject { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("addtime")]
        public string Addtime { get; set; }

        [JsonProperty("iscanreply")]
        public bool IsCanReply { get; set; }

        [JsonProperty("replylist")]
        public List<MessageOutBoxModel> ReplyList { get; set; }
    }
}
