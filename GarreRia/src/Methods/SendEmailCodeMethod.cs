/*
 * Token request to sendemailcode.ashx with one required address, the same field that
 * BindEmailMethod pairs with a code.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class SendEmailCodeMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "sendemailcode.ashx";

        [URLParam("email", Required = true)]
        public string Email { get; set; }
    }
}
