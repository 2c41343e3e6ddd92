/*
 * Request to edituserinfo.ashx that sends the real name and the birthday as required URL
 * parameters. The birthday is a preformatted string, so no date conversion happens here.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class EditUserInfoMethod : NetMethodBaseWithToken<ResponseBase>
    {
        public override string Module => "edituserinfo.ashx";

        [URLParam("realname", Required = true)]
        public string RealName { get; set; }

        /// <summary>
        /// yyyy/MM/dd
        /// </summary>
        [URLParam("birthday", Required = true)]
        public string Birthday { get; set; }
    }
}
