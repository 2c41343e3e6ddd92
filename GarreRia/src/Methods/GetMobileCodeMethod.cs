/*
 * Requests mobilecode.ashx with one required mobile number, using the client-type base rather than
 * the token base.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class GetMobileCodeMethod : NetMethodBaseWithClientType<ResponseBase>
    {
        public override string Module => "mobilecode.ashx";

        [URLParam("mobile", Required = true)]
        public string Mobile { get; set; }
    }
}
