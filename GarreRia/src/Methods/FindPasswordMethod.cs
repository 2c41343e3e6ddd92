/*
 * Password recovery request to findpassword.ashx, built on NetMethodBaseWithClientType rather than
 * the token base. Type, email, mobile, code, password and its confirmation copy are all tagged as
 * required URL parameters, even though Type names a single recovery channel.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class FindPasswordMethod : NetMethodBaseWithClientType<ResponseBase>
    {
        public override string Module => "findpassword.ashx";

        /// <summary>
        /// "1" 手机找回
        /// </summary>
        [URLParam("type", Required = true)]
        public string Type { get; set; }

        [URLParam("email", Required = true)]
        public string Email { get; set; }

        [URLParam("mobile", Required = true)]
        public string Mobile { get; set; }

        [URLParam("code", Required = true)]
        public string Code { get; set; }

        [URLParam("password", Required = true)]
        public string Password { get; set; }

        [URLParam("cmfpassword", Required = true)]
        public string ConfirmPassword { get; set; }
    }
}
