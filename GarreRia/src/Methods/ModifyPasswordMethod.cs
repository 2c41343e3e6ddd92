/*
 * Password change request that sends the old, new and confirmation passwords as required URL
 * parameters. This class does not compare the new password with the confirmation.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class ModifyPasswordMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "modifypassword.ashx";

        [URLParam("oldpassword", Required = true)]
        public string OldPassword { get; set; }

        [URLParam("newpassword", Required = true)]
        public string NewPassword { get; set; }

        [URLParam("cmfpassword", Required = true)]
        public string ConfirmPassword { get; set; }
    }
}
