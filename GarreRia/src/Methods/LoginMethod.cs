/*
 * Login request that sends the member name and password as URL parameters with the inherited
 * client type, answered by a LoginResponse.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class LoginMethod : NetMethodBaseWithClientType<LoginResponse>
    {
        public override string Module => "loginSports.ashx";

        [URLParam("membername", Required = true)]
        public string UserName { get; set; }

        [URLParam("password", Required = true)]
        public string Password { get; set; }
    }
}
