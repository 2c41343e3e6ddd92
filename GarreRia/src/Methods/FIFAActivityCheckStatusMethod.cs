/*
 * Parameterless token request to fifaactivitycheckstatus.ashx, answered by
 * FIFACheckStatusResponse.
 */
namespace GarreRia.Methods
{
    public class FIFAActivityCheckStatusMethod : NetMethodBaseWithToken<FIFACheckStatusResponse>
    {
        public override string Module => "fifaactivitycheckstatus.ashx";
    }
}
