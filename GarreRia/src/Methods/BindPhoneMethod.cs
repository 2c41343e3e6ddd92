/*
 * Token-based request to bindphone.ashx that sends the phone number and the code as required URL
 * parameters and gets back only a ResponseBase.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class BindPhoneMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "bindphone.ashx";

        [URLParam("phone", Required = true)]
        public string Phone { get; set; }

        [URLParam("code", Required = true)]
        public string Code { get; set; }
    }
}
