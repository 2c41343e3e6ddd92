/*
 * Sends a float amount to topspeedalipay.ashx and receives a TopSpeedAlipayResponse.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class TopSpeedAlipayMethod : NetMethodBaseWithToken<TopSpeedAlipayResponse>
    {
        public override string Module => "topspeedalipay.ashx";

        [URLParam("amount", Required = true)]
        public float Amount { get; set; }
    }
}
