/*
 * Applies pushed odds updates to a page of sports and reports what changed. UpdateOdds first
 * applies incremental updates through FindSportForId and each sport's own UpdateOdds. When a
 * full-refresh list is present, it then collects the rising and falling odds ids and builds fresh
 * sports from that list. The result is a dictionary keyed by the four string constants. Subclasses
 * supply the data through SportAtIndex and FindSportForId, which return null here, and the count
 * and index helpers walk sport, competition, event and odds from them.
 */
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using GarreRia.Extensions;

namespace GarreRia.Models
{
	public class PageOddsModel : BaseModel, IOddsUpdater
	{
		/// <summary>
		/// In a result, Error carries a message and appears alone; otherwise Fully, Sports and Ids
		/// appear together.
		/// </summary>
		public const string PageOddsUpdateErrorKey = "Error";
		public const string PageOddsUpdateFullyKey = "Fully";
		public const string PageOddsUpdateSportsKey = "Sports";
		public const string PageOddsUpdateIdsKey = "Ids";

		public ProgrammeId ProgrammeId { get; set; }

		/// <summary>
		/// 体育的Id数据
		/// </summary>
		public List<int> SportIds { get; set; }

		/// <summary>
		/// 日期的count
		/// </summary>
		public int DayCountFromToday { get; set; }

		/// <summary>
		/// 当天的赛程
		/// </summary>
		public List<int> CompetitionIds { get; set; }

		/// <summary>
		/// 盘口类型
		/// </summary>
		public OddsType OddsType { get; set; }

		/// <summary>
		/// 比赛排序类型
		/// </summary>
		public OddsSortType SortBy { get; set; }

		/// <summary>
		/// 当前的页面
		/// </summary>
		public int PageNo { get; set; }

		/// <summary>
		/// 总的页数
		/// </summary>
		public int TotalPages { get; set; }

		/// <summary>
		/// 比赛总体数量
		/// </summary>
		public virtual int SportCount
		{
			get { return 0; }
		}

		/// <summary>
		/// 当前的页面类型
		/// </summary>
		public virtual OddsPageType PageType { get { return OddsPageType.NotFound; } }

		/// <summary>
		/// player 更新odds
		/// </summary>
		public Dictionary<object, object> UpdateOdds(JObject data, bool inplay)
		{
			var isPageRefreshStatePositive = false;
			var us = data["us"]?.ToObject<JArray>();
			 
			// A single "ir" object stands in for the "us" array and is wrapped so that both go
			// through the same loop below.
			if(us==null)
			{
				var js = data["ir"]?.ToObject<JObject>();
				if(js!=null)
				{
					var jArray = new JArray();
					jArray.Add(js);
					us = jArray;
				}
			}

			var changedSports = new List<GenericSportModel>();
			var oddsIdsWithAnimation = new Dictionary<string, bool>();
			if(us!=null)
			{
				foreach(var item in us)
				{
					if(!(item is JObject))
					{
						// Any bad item ends the whole call with only the Error key, so sports
						// handled earlier in the loop are not reported in the result.
						return new Dictionary<object,object>
						{
							{ PageOddsUpdateErrorKey, "无效的比赛信息!" },
						};
					}
					var sid = item["sid"]?.ToObject<int?>() ?? -1;
					if(sid==-1)
					{
						return new Dictionary<object,object>
						{
							{ PageOddsUpdateErrorKey, "无效的体育比赛Id!" },
						};
					}

					var sport = FindSportForId((SportId)sid, inplay);
					if(sport==null)
					{
						return new Dictionary<object,object>
						{
							{ PageOddsUpdateErrorKey, "找不到需要更新的项!" },
						};
					}

					// 非全量刷新
					var oddsIds = sport.UpdateOdds(item.ToObject<JObject>());
					if(oddsIds==null)
					{
						return new Dictionary<object,object>
						{
							{ PageOddsUpdateErrorKey, "解析数据格式错误!" },
						};
					}

					// Ids from the incremental update keep the flag that the sport returned for
					// them.
					foreach(var oid in oddsIds)
					{
						oddsIdsWithAnimation.Add(oid.Key, oid.Value);
					}
					changedSports.Add(sport);
				}
			}

			// 满量刷新
			JArray ot = null;
			// Live pages take a full list under "i-ot"; other pages take a single "ot" object,
			// wrapped into a one-item array.
			if(inplay)
			{
				ot = data["i-ot"]?.ToObject<JArray>();
			}
			else
			{
				var o = data["ot"]?.ToObject<JObject>();
				if(o!=null)
				{
					var array = new JArray();
					array.Add(o);
					ot = array;
				}
			}
			if(ot!=null)
			{
				isPageRefreshStatePositive = true;

				// Falling ids from "hd" are flagged false and rising ids from "hu" true. Because
				// "hu" is applied second, hd ["a"] with hu ["a","b"] leaves both a and b true.
				var hd = data["hd"]?.ToObject<JArray>();
				if(hd!=null)
				{
					var refreshDownForOdds = UpdateOddsArray(hd);
					foreach(var odds in refreshDownForOdds)
					{
						if(oddsIdsWithAnimation.ContainsKey(odds))
						{
							oddsIdsWithAnimation[odds] = false;
						}
						else
						{
							oddsIdsWithAnimation.Add(odds, false);
						}
					}
				}

				var hu = data["hu"]?.ToObject<JArray>();
				if(hu!=null)
				{
					var refreshUpForOdds = UpdateOddsArray(hu);
					foreach(var odds in refreshUpForOdds)
					{
						if(oddsIdsWithAnimation.ContainsKey(odds))
						{
							oddsIdsWithAnimation[odds] = true;
						}
						else
						{
							oddsIdsWithAnimation.Add(odds, true);
						}
					}
				}

				// Each full-refresh item becomes a new GenericSportModel, initialised from its
				// JSON and appended after any sports changed incrementally.
				foreach(var item in ot)
				{
					if(!(item is JObject))
					{
						return new Dictionary<object,object>
						{
							{PageOddsUpdateErrorKey, "无效的数据"}
						};
					}
					var sport = new GenericSportModel();
					if(sport!=null)
					{
						sport.Initialize(item.ToObject<JObject>());
						changedSports.Add(sport);
					}
				}

				return new Dictionary<object,object>
				{
					{ PageOddsUpdateFullyKey, isPageRefreshStatePositive },
					{ PageOddsUpdateSportsKey, changedSports },
					{ PageOddsUpdateIdsKey, oddsIdsWithAnimation },
				};
			}

			return new Dictionary<object, object>
			{
				{ PageOddsUpdateFullyKey, isPageRefreshStatePositive },
				{ PageOddsUpdateSportsKey, changedSports },
				{ PageOddsUpdateIdsKey, oddsIdsWithAnimation },
			};
		}

		/// <summary>
		/// Maps each array element, read as a string, through the OddsIdValue extension, keeping
		/// the order and keeping duplicates.
		/// </summary>
		List<string> UpdateOddsArray(JArray array)
		{
			if (array == null)
				return null;
			var count = array.Count;
			var oddsIds = new List<string>(count);
			for (var i = 0; i < count; i++) {
				var oid = array[i].ToObject<string>().OddsIdValue();
				oddsIds.Add(oid);
			}

			return oddsIds;
		}

		/// <summary>
		/// 赔率点点的状态
		/// </summary>
		public virtual OddsFloatState StateForOddsId(string id)
		{
			return OddsFloatState.OddsStateNone;
		}

		/// <summary>
		/// These helpers go through SportAtIndex, which returns null in this base class, so they
		/// throw until a subclass overrides it.
		/// </summary>
		public virtual int CompetitionCountInSport(int si)
		{
			return SportAtIndex(si).AllCompetitions.Count;
		}

		public virtual int EventCountInCompetition(int ci, int si)
		{
			return CompetitionAtIndex(ci, si).AllEvents.Count;
		}

		public virtual int OddsCountInEvent(int ei, int ci, int si)
		{
			return EventAtIndex(ei, ci, si).AllOdds.Count;
		}

		public virtual GenericSportModel SportAtIndex(int si)
		{
			return null;
		}

		public virtual CompetitionModel CompetitionAtIndex(int ci, int si)
		{
			return SportAtIndex(si).AllCompetitions[ci];
		}

		public virtual GenericEventModel EventAtIndex(int ei, int ci, int si)
		{
			return CompetitionAtIndex(ci, si).AllEvents[ei];
		}

		/// <summary>
		/// Indices run innermost first: OddsAtIndex(2, 1, 0, 3) takes sport 3, its competition 0,
		/// that competition's event 1, then odds 2.
		/// </summary>
		public virtual OddsModel OddsAtIndex(int oi, int ei, int ci, int si)
		{
			return EventAtIndex(ei, ci, si).AllOdds[oi];
		}

		public virtual GenericSportModel FindSportForId(SportId sportId, bool isInplay)
		{
			return null;
		}
	}
}
