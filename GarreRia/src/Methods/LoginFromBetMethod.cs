/*
 * Login request that trades a member name and member token for a LoginResponse, sent with the
 * inherited client type.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class LoginFromBetMethod : NetMethodBaseWithClientType<LoginResponse>
    {
        public override string Module => "loginMainToSport.ashx";

        [URLParam("membername", Required = true)]
        public string UserName { get; set; }

        [URLParam("membertoken", Required = true)]
        public string MemberToken { get; set; }
    }
}
