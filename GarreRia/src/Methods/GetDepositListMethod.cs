/*
 * Parameterless token request to depositlist.ashx, answered by DepositListResponse with its enable
 * flag.
 */
namespace GarreRia.Methods
{
    public class GetDepositListMethod : NetMethodBaseWithToken<DepositListResponse>
    {
        public override string Module => "depositlist.ashx";
    }
}
