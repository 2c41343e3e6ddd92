/*
 * Reward claim response holding an integer Status, whose success value is documented below, and a
 * Message string.
 */
namespace GarreRia.Methods
{
    using Newtonsoft.Json;

    public class FIFAGetRewardResponse : ResponseBase
    {
        /// <summary>
        /// 0 领取成功
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
