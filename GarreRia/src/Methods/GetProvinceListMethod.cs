/*
 * First step of the location lookup: a parameterless request that lists provinces as LocationItem
 * entries.
 */
namespace GarreRia.Methods
{
    using GarreRia.Models;

    public class GetProvinceListMethod : NetMethodBaseWithToken<ArrayResponse<LocationItem>>
    {
        public override string Module => "provincelist.ashx";
    }
}
