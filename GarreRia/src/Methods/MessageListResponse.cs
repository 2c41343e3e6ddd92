/*
 * Shared by the received and sent message listings; maps the JSON "items" array onto MessageModel
 * entries.
 */
namespace GarreRia.Methods
{
    using System.Collections.Generic;
    using GarreRia.Models;
    using Newtonsoft.Json;

    public class MessageListResponse : ResponseBase
    {
        [JsonProperty("items")]
        public List<MessageModel> Items { get; set; }
    }
}
