/*
 * Builds the bet parameters for one odds id of an event: BettingParameterWithEvent finds the odds
 * model, reads the odds value and, for parameterised odds, the parameter string, then records the
 * event's id and current score.
 */
using MvvmCross.Platform;

namespace GarreRia.Models
{
	public class BettingParameterModel : BaseModel
	{
		// 赔率
		public float Odds { get; set; }
		// 赔率的Id
		public string OddsId { get; set; }
		// 投注参数
		public string OddsParameter { get; set; }
		public string EventId { get;set; }

		// 比分
		public int HomeScore { get; set; }
		public int AwayScore { get; set; }
		public bool Inplay { get; set; }
		public string ScoreString 
		{ 
			get
			{
				// Outside live play the score is the literal "null:null"; in play, scores 2 and 1
				// give "2:1".
				if (Inplay == false)
				{
					return "null:null";	
				}
				return string.Format("{0}:{1}", HomeScore, AwayScore);
			}
		}

		/// <summary>
		/// 通过Intent参数创建BettingParameter
		/// </summary>
		public static BettingParameterModel BettingParameterWithEvent(GenericEventModel eventModel, OddsModel oddsModel, string oddsId, bool inplay)
		{
			if(eventModel==null)
			{
				return null;
			}
			if (oddsId == "0")
			{
				return null;
			}

			// Lookups run in order (plain, then proposition, then non-proposition odds) and stop
			// at the first one that finds the id; a caller-supplied oddsModel skips all three.
			if (oddsModel == null)
			{
				oddsModel = eventModel.OddsById(oddsId);
			}

			if (oddsModel == null)
			{
				oddsModel = eventModel.PropositionOddsById(oddsId);
			}

			if (oddsModel == null)
			{
				oddsModel = eventModel.NonPropositionOddsById(oddsId);
			}

			if (oddsModel == null)
			{
				Mvx.Error("不能通过id:{0}找到对应的参数", oddsId);
				return null;
			}

			var odds = oddsModel.OddsForId(oddsId);

			var param = string.Empty;
			// 不是全部的odds都有param
			if(oddsModel is IParameterOddsModel)
			{
				param = ((IParameterOddsModel)oddsModel).ParameterForId(oddsId);
			}

			return new BettingParameterModel { Odds = odds, OddsParameter =  param, OddsId = oddsId, EventId = eventModel.Id, HomeScore = eventModel.HomeScore, AwayScore = eventModel.AwayScore, Inplay = inplay};

		}

	}
}
