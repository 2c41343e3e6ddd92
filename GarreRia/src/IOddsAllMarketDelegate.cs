/*
 * Callback contract for clicks on odds and on the more-bets entry of an event.
 */
using GarreRia.Models;

namespace GarreRia
{
  public interface IOddsAllMarketDelegate
  {
    void DidClickOdds(string odds, GenericEventModel eventModel);
    void DidClickMoreBetOdds(GenericEventModel eventModel);
  }
}
