/*
 * Request to open a product for a member, sending access token, member name and product ID with
 * the inherited client type. The response carries a location URL.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class GetSportUrlMethod : NetMethodBaseWithClientType<GetSportUrlResponse>
    {
        public override string Module => "OpenProduct.ashx";

        [URLParam("access_token", Required = true)]
        public string Token { get; set; }

        [URLParam("membername", Required = true)]
        public string UserName { get; set; }

        [URLParam("productid", Required = true)]
        public string ProductId { get; set; }
    }
}
