/*
 * Shared response fields: the numeric error code and message, read from "errcode" and "errmsg".
 */
namespace GarreRia.Methods
{
    using Newtonsoft.Json;

    public class ResponseBase
    {
        [JsonProperty("errcode")]
        public int ErrorCode { get; set; }

        [JsonProperty("errmsg")]
        public string ErrorMsg { get; set; }
    }
}
