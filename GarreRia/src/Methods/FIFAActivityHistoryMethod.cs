/*
 * Parameterless request for activity history, answered by an ArrayResponse of
 * FIFAActivityHistoryModel items.
 */
namespace GarreRia.Methods
{
    using GarreRia.Models;

    public class FIFAActivityHistoryMethod : NetMethodBaseWithToken<ArrayResponse<FIFAActivityHistoryModel>>
    {
        public override string Module => "fifaactivityhistory.ashx";
    }
}
