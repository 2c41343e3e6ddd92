/*
 * Token request to sendphonecode.ashx with a phone number and a string Type. The one documented
 * Type value appears below, and any value is passed through as given.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class SendPhoneCodeMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "sendphonecode.ashx";

        [URLParam("phone", Required = true)]
        public string Phone { get; set; }

        /// <summary>
        /// "3" 绑定银行卡
        /// </summary>
        [URLParam("type", Required = true)]
        public string Type { get; set; }
    }
}
