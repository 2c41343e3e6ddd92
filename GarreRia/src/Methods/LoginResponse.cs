/*
 * Login result that maps the token, member name, first name, mobile phone, email and URL JSON
 * fields onto properties, on top of the shared error code and message.
 */
namespace GarreRia.Methods
{
    using Newtonsoft.Json;

    public class LoginResponse : ResponseBase
    {
        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("membername")]
        public string UserName { get; set; }

        /// <summary>
        /// The JSON "firstName" field is stored in RealName.
        /// </summary>
        [JsonProperty("firstName")]
        public string RealName { get; set; }

        [JsonProperty("mobilePhone")]
        public string Phone { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
