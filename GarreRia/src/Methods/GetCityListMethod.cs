/*
 * City lookup for one province. The province id is a required URL parameter, and the answer is a
 * list of LocationItem entries.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;
    using GarreRia.Models;

    public class GetCityListMethod : NetMethodBaseWithToken<ArrayResponse<LocationItem>>
    {
        public override string Module => "citylist.ashx";

        [URLParam("provinceid", Required = true)]
        public int ProvinceId { get; set; }
    }
}
