/*
 * Token request to unbindphone.ashx that sends only the required code and no phone number.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class UnBindPhoneMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "unbindphone.ashx";

        [URLParam("code", Required = true)]
        public string Code { get; set; }
    }
}
