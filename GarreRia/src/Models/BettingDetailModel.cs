/*
 * Fills a bet-slip detail from a JSON object. Initialize copies the combination count, odds,
 * stake, order and status fields, plus the bet limits from the nested "bs" object. Two derived
 * properties turn the odds and the combination count into win and loss multipliers.
 */
using GarreRia.Extensions;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
	public class BettingDetailModel : BaseModel
	{
		public virtual float WinOdds
		{
			// Net return per unit staked: Odds 1.85 gives 0.85.
			get { return Odds - 1; }
		}

		public virtual float LossOdds
		{
			get { return NumberOfCombinations; }
		}

		public float MaxBet { get; set; }
		public float MinBet { get; set; }

		public int NumberOfCombinations { get; set; }
		public float Odds { get; set; }
		public float Stake { get; set; }
		public long OrderNo { get; set; }
		public string OrderName { get; set; }
		public int Status { get; set; }
		public string StatusMessage { get; set; }

		public override void Initialize(JObject data)
		{
			if(data==null)
			{
				return;
			}

			// A missing "noc" and an explicit -1 both stop here, so every property keeps its
			// previous value.
			var noc = data["noc"]?.ToObject<int>() ?? -1;
			if(noc==-1)
			{
				return;
			}

			this.NumberOfCombinations = noc;
			this.Odds = data["o"].ToObject<float>();
			this.Stake = data["sa"].ToObject<float>();
			this.OrderNo = data["wn"].ToObject<long>();
			this.OrderName = data["wt"]?.ToObject<string>();
			this.Status = data["s"].ToObject<int>();
			this.StatusMessage = data["rst"]?.ToObject<string>();
			var bs = data["bs"].ToObject<JObject>();
			this.MaxBet = bs["maxb"].ToObject<float>();
			this.MinBet = bs["minb"].ToObject<float>();
		}

	}
}
