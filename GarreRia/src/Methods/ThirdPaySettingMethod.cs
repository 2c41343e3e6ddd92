/*
 * Token-authenticated request for third-party payment settings. The Action property is sent as
 * "lineno".
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class ThirdPaySettingMethod : NetMethodBaseWithToken<ThirdPaySettingResponse>
    {
        public override string Module => "thirdpaysetting.ashx";

        [URLParam("lineno", Required = true)]
        public string Action { get; set; }
    }
}
