/*
 * Parameterless request for activity info, answered by an ArrayResponse of FIFAActivityInfoModel
 * items.
 */
namespace GarreRia.Methods
{
    using GarreRia.Models;

    public class FIFAActivityInfoMethod : NetMethodBaseWithToken<ArrayResponse<FIFAActivityInfoModel>>
    {
        public override string Module => "fifaactivityinfo.ashx";
    }
}
