/*
 * Maps one sent message from JSON: a member flag, the message text and its time string.
 */
using Newtonsoft.Json;

namespace GarreRia.Models
{
    public class MessageOutBoxModel
    {
        [JsonProperty("ismember")] public bool IsMember { get; set; }

        [JsonProperty("message")] public string Message { get; set; }

        [JsonProperty("addtime")] public string AddTime { get; set; }
    }
}
