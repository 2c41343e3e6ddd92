using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
    /// <summary>
    /// Bet slip state built either from a server response through Initialize or from chosen
    /// selections through InitWithParameter; the rebuild methods return a new model rather than
    /// changing this one.
    /// </summary>
    public class BettingModel : BaseModel
   {
	   /// <summary>
	   /// 是否单注，默认否
	   /// </summary>
	   public bool Single { get; set; }
	   /// <summary>
	   /// 外观显示的参数，包括赔率、赔率ID、赔率参数、比赛赔率ID、主队比分、客队比分
	   /// </summary>
	   public List<BettingParameterModel> Parameters { get; set; }
	   /// <summary>
	   /// 用于单注获取赔率带帽的属性
	   /// </summary>
	   public List<BettingSportModel> Sports { get; set; }
	   /// <summary>
	   /// 用于单注获取赔率带帽的属性
	   /// </summary>
	   public List<BettingDetailModel> Details { get; set; }
	   /// <summary>
	   /// 货币类型
	   /// </summary>
	   public string Currency { get; set; }
	   /// <summary>
	   /// 赔率显示种类
	   /// </summary>
	   public OddsType OddsType { get; set; }
	   /// <summary>
	   /// 交易状态，即赔率是否有变化
	   /// </summary>
	   public BetStatus Status { get; set; }
	   /// <summary>
	   /// 错误原因
	   /// </summary>
	   public string ErrorMessage { get; set; }
	   /// <summary>
	   /// 初始化投注模型
	   /// </summary>
	   /// <param name="data">Data.</param>
	   public override void Initialize(JObject data)
	   {
		   if (data == null)
		   {
			   return;
		   }
           // A missing "ot" means the response carries no slip, so the syscode path below decides
           // the error text instead.
           int ot = data["ot"]?.ToObject<int>() ?? -1;
           
	       if (ot == -1)
	       {
		       int code = data["syscode"]?.ToObject<int>() ?? -1;
		       if (code == -1)
		       {
			       return;
		       }
               // Code 200 is treated as a logged-out session, not as success.
               if (code == 200)    // Login status error
               {
                   ErrorMessage = "您已退出登录!";
                   return;
               }
                ErrorMessage = String.Format("系统错误:{0}", code);
               return;
           }
	       OddsType = (OddsType)ot;
	       Currency = (string)data["cc"];
	       int? rst = (int?)data["rst"];
	       // A missing "rst" casts null to the enum type and fails at runtime, so the server must
	       // send it whenever "ot" is present.
	       Status = (BetStatus)rst;
	       //单注用
	       JArray bs = (JArray)data["bs"];
	       // "bs" and "ss" are read without null checks, so a response with "ot" but without these
	       // arrays throws.
	       List<BettingDetailModel> ds = new List<BettingDetailModel>(bs.Count);
	       foreach (JObject item in bs)
	       {
		       var detail = new BettingDetailModel();
		       detail.Initialize(item);
		       ds.Add(detail);
	       }
	       Details = ds;
	       //单注用
	       JArray ss = (JArray)data["ss"];
	       var tmpSports = new List<BettingSportModel>(ss.Count);
	       foreach (JObject item in ss)
	       {
		       var sport = new BettingSportModel();
		       sport.Initialize(item);
		       tmpSports.Add(sport);
	       }
	       Sports = tmpSports;
	   }

	   /// <summary>
	   /// Inits the with parameter.
	   /// </summary>
	   /// <returns>The with parameter.</returns>
	   /// <param name="parameter">Parameter.</param>
	   public BettingModel InitWithParameter(BettingParameterModel parameter)
	   {
		   Single = true;
		   Parameters = new List<BettingParameterModel> { parameter };

		   Sports = new List<BettingSportModel>();
		   Details = new List<BettingDetailModel>();

		   return this;
	   }

	   /// <summary>
	   /// Inits the with parameter.
	   /// </summary>
	   /// <returns>The with parameter.</returns>
	   /// <param name="parameters">Parameters.</param>
	   public BettingModel InitWithParameter(List<BettingParameterModel> parameters)
	   {
		   Single = false;
		   Parameters = parameters;

		   Sports = new List<BettingSportModel>();
		   Details = new List<BettingDetailModel>();

		   return this;
	   }


	   /// <summary>
	   /// Bettings the model by adding parameter.
	   /// </summary>
	   /// <returns>The model by adding parameter.</returns>
	   /// <param name="target">Target.</param>
	   public BettingModel BettingModelByAddingParameter(BettingParameterModel target)
	   {
		   if (Parameters.Contains(target))
		   {
			   return this;
		   }

		   // The result is always a parlay, even when only target remains.
		   var newParameters = new List<BettingParameterModel> { target };
		   foreach (var item in Sports)
		   {
			   if (target.EventId == item.EventId)
			   {
				   continue;
			   }
			   var parameter = new BettingParameterModel
			   {
				   Odds = item.Odds,
				   OddsId = item.OddsId,
				   OddsParameter = item.OddsParameter,
				   EventId = item.EventId,
				   HomeScore = item.HomeScore,
				   AwayScore = item.AwayScore,
				   Inplay = item.Inplay
			   };
			   newParameters.Add(parameter);
		   }
		   return new BettingModel().InitWithParameter(newParameters);
	   }

	   /// <summary>
	   /// Bettings the model by removing odds identifiers.
	   /// </summary>
	   /// <returns>The model by removing odds identifiers.</returns>
	   /// <param name="oddsIds">Odds identifiers.</param>
	   public BettingModel BettingModelByRemovingOddsIds(List<string> oddsIds)
	   {
		   // With nothing to remove, or nothing loaded yet, the same instance is returned.
		   if (Sports.Count == 0 || oddsIds.Count == 0)
		   {
			   return this;
		   }
           var newParameters = new List<BettingParameterModel>();
		   foreach (var item in Sports)
		   {
			   if (oddsIds.Contains(item.OddsId))
			   {
				   continue;
			   }
			   var parameter = new BettingParameterModel();
			   parameter.Odds = item.Odds;
			   parameter.OddsId = item.OddsId;
			   parameter.OddsParameter = item.OddsParameter;
			   parameter.EventId = item.EventId;
			   parameter.HomeScore = item.HomeScore;
			   parameter.AwayScore = item.AwayScore;
			   parameter.Inplay = item.Inplay;
			   newParameters.Add(parameter);
		   }

		   return new BettingModel().InitWithParameter(newParameters);
	   }

	   /// <summary>
	   /// Bettings the model by update parameters.
	   /// </summary>
	   /// <returns>The model by update parameters.</returns>
	   public BettingModel BettingModelByUpdateParameters()
	   {
		   if (Sports.Count == 0)
		   {
			   return this;
		   }
		   var newParameters = new List<BettingParameterModel>();
		   foreach (var item in Sports)
		   {
			   var newParameter = new BettingParameterModel
			   {
				   Odds = item.Odds,
				   OddsId = item.OddsId,
				   OddsParameter = item.OddsParameter,
				   EventId = item.EventId,
				   HomeScore = item.HomeScore,
				   AwayScore = item.AwayScore,
				   Inplay = item.Inplay
			   };
			   newParameters.Add(newParameter);
		   }
		   if (Single)
		   {
			   // A single bet keeps only the first returned sport.
			   return new BettingModel().InitWithParameter(newParameters[0]);
		   }
		   return new BettingModel().InitWithParameter(newParameters);
	   }

	   /// <summary>
	   /// Converts the parameters.
	   /// </summary>
	   /// <returns>The parameters.</returns>
	   public List<BetOddsModel> ConvertParameters()
	   {
		   if (Parameters == null)
		   {
			   return null;
		   }
		   var ret = new List<BetOddsModel>(Parameters.Count);
		   foreach (var item in Parameters)
		   {
			   var parameter = new BetOddsModel
			   {
				   ProgrammeId = ProgrammeId.ProgrammeUnknown,
				   Odds = String.Format("{0:f}", item.Odds),
				   OddsId = item.OddsId,
				   OddsParameter = item.OddsParameter,
				   EventId = item.EventId,
				   Score = Single ? item.ScoreString : "<null>",
				   IsInplay = item.Inplay
			   };
			   ret.Add(parameter);
		   }
		   return ret;
	   }

	   /// <summary>
	   /// Wins the odds for sport.
	   /// </summary>
	   /// <returns>The odds for sport.</returns>
	   /// <param name="sport">Sport.</param>
	   /// <param name="detail">Detail.</param>
	   public float WinOddsForSport(BettingSportModel sport, BettingDetailModel detail)
	   {
		   if (Single)
		   {
			   // For example, European 1.85 gives 0.85 won per 1 staked.
			   return WinOddsFromOdds(detail.Odds, sport.BaseOddsType == OddsType.OddsEuro ? OddsType.OddsEuro : OddsType);
		   }
		   return detail.Odds - detail.NumberOfCombinations;
	   }

	   /// <summary>
	   /// Losses the odds for sport.
	   /// </summary>
	   /// <returns>The odds for sport.</returns>
	   /// <param name="sport">Sport.</param>
	   /// <param name="detail">Detail.</param>
	   public float LossOddsForSport(BettingSportModel sport, BettingDetailModel detail)
	   {
		   if (Single)
		   {
			   return LossOddsFromOdds(detail.Odds, sport.BaseOddsType == OddsType.OddsEuro ? OddsType.OddsEuro : OddsType);
		   }
		   return detail.NumberOfCombinations;
	   }

	   /// <summary>
	   /// Wins the odds from odds.
	   /// </summary>
	   /// <returns>The odds from odds.</returns>
	   /// <param name="odds">Odds.</param>
	   /// <param name="type">Type.</param>
	   private float WinOddsFromOdds(float odds, OddsType type)
	   {
		   switch (type)
		   {
			   case OddsType.OddsEuro:
				   return odds - 1.0f;
			   case OddsType.OddsHK:
				   return odds;
			   case OddsType.OddsMalay:
			   case OddsType.OddsIndo:
				   // Malay and Indo negative odds such as -0.8 win 1 unit and risk 0.8 (see
				   // LossOddsFromOdds); positive odds win the quoted amount.
				   return (odds < 0) ? 1.0f : odds;
			   default:
				   break;
		   }
		   // Unknown formats give 0.
		   return 0f;
	   }

	   /// <summary>
	   /// Losses the odds from odds.
	   /// </summary>
	   /// <returns>The odds from odds.</returns>
	   /// <param name="odds">Odds.</param>
	   /// <param name="type">Type.</param>
	   private float LossOddsFromOdds(float odds, OddsType type)
	   {
		   switch (type)
		   {
			   case OddsType.OddsEuro:
			   case OddsType.OddsHK:
				   return 1.0f;
			   case OddsType.OddsMalay:
			   case OddsType.OddsIndo:
				   // -0.8 risks 0.8 to win 1; positive odds risk 1.
				   return (odds < 0) ? Math.Abs(odds) : 1.0f;
			   default:
				   break;
		   }
		   return 0f;
	   }
   }
}
