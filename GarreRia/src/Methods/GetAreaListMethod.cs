/*
 * Area lookup for one city, the step after the province and city lists. It sends the chosen city
 * id and receives LocationItem entries.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;
    using GarreRia.Models;

    public class GetAreaListMethod : NetMethodBaseWithToken<ArrayResponse<LocationItem>>
    {
        public override string Module => "arealist.ashx";

        [URLParam("cityid", Required = true)]
        public int CityId { get; set; }
    }
}
