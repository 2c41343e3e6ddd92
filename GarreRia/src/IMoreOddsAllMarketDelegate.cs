/*
 * Callback contract, invoked when an odds entry identified by id is clicked.
 */
namespace GarreRia
{
	public interface IMoreOddsAllMarketDelegate
	{
		void DidClickOdds(string oddsId);
	}
}
