/*
 * Parameterless token request to fifaactivitygetreward.ashx, answered by FIFAGetRewardResponse.
 */
namespace GarreRia.Methods
{
    public class FIFAActivityGetRewardMethod : NetMethodBaseWithToken<FIFAGetRewardResponse>
    {
        public override string Module => "fifaactivitygetreward.ashx";
    }
}
