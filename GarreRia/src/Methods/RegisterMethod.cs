/*
 * Registration request that sends member name, password and confirmation password as URL
 * parameters with the inherited client type. No check here compares the two passwords.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class RegisterMethod : NetMethodBaseWithClientType<RegisterResponse>
    {
        public override string Module => "register.ashx";

        [URLParam("membername", Required = true)]
        public string UserName { get; set; }

        [URLParam("password", Required = true)]
        public string Password { get; set; }

        [URLParam("cmfpassword", Required = true)]
        public string ConfirmPassword { get; set; }
    }
}
