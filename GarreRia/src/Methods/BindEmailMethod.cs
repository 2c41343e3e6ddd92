/*
 * Token-based request to bindemail.ashx that sends the address and the code as required URL
 * parameters and gets back only a ResponseBase.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class BindEmailMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "bindemail.ashx";

        [URLParam("email", Required = true)]
        public string Email { get; set; }

        [URLParam("code", Required = true)]
        public string Code { get; set; }
    }
}
