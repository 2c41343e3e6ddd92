/*
 * Answer to the quick payment request. Amount comes back as a string rather than a float,
 * alongside the comments and a Base64-encoded image.
 */
namespace GarreRia.Methods
{
    using Newtonsoft.Json;

    public class TopSpeedAlipayResponse : ResponseBase
    {
        [JsonProperty("amount")]
        public string Amount { get; set; }

        [JsonProperty("comments")]
        public string Comments { get; set; }

        /// <summary>
        /// 二维码图片 (Base64)
        /// </summary>
        [JsonProperty("base64img")]
        public string Base64Img { get; set; }
    }
}
