/*
 * Fills a statement entry for the last placed bet from its JSON. It reads the stake, currency,
 * flags and order fields, reorders the placement date text, and builds one StatementBetModel per
 * item of the "l" array. More than one item marks the bet as a parlay.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
	public class LastBetOrderModel : StatementModel
	{
	   	public override void Initialize(JObject data)
	   	{
		    if (data == null)
		    {
			    return;
		    }
            BetName = data["bsn"]?.ToObject<string>();
            Stake = data["sa"]?.ToObject<string>();
            Currency = data["cc"]?.ToObject<string>();
            EarnPrice = data["ep"]?.ToObject<string>();
            Dangerous = data["nr"].ToObject<bool>();
            DangerString = data["dst"]?.ToObject<string>();
            Cancelled = data["nc"].ToObject<bool>();
		    // The "pdt" text is split on spaces and parts 3, 2, 0 and 4 are rebuilt as "3/2/0 4";
		    // with fewer than five parts BetDateTime is left unchanged.
		    var array = (data["pdt"]?.ToObject<string>()).Split(' ');
		    if (array.Length >= 5)
		    {
                BetDateTime = string.Format("{0}/{1}/{2} {3}", array[3], array[2], array[0], array[4]);
		    }
                OrderNo = data["wn"]?.ToObject<string>();
                OrderName = data["wt"]?.ToObject<string>();
                WinLoss = data["wl"]?.ToObject<string>();
            JArray tmpBets = data["l"]?.ToObject<JArray>();
		    Parlay = tmpBets.Count > 1;
		    var tmpForSetBets = new List<StatementBetModel>(tmpBets.Count);
		    foreach (JObject t in tmpBets)
            {
                var betModel = new StatementBetModel();
                betModel.Initialize(t);
                tmpForSetBets.Add(betModel);
            }
            Bets = tmpForSetBets;
        }
	}
}
