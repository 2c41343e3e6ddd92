/*
 * Keeps odds for the early page, which holds one sport. Initialize reads the page count, the date
 * list and the sport from "n-ot". UpdateSportOdds applies later payloads through the base
 * UpdateOdds and stores the first returned sport with its map of changed odds ids. StateForOddsId
 * reads that map to mark odds as risen or fallen.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
	public class EarlyOddsModel : PageOddsModel
	{
		public GenericSportModel Sport { get; set; }
		public Dictionary<string, bool> UpdatedIds { get; set; }
		public List<EarlyDateItemModel> Dates { get; set; }

		public override OddsPageType PageType {
			get { return OddsPageType.Early; }		
		}

		public override int SportCount {
			get { return 1; }
		}

		public override void Initialize(JObject data)
		{
			if (data == null)
			{
				return;
			}
			if (data ["tp"] != null)
			{
				TotalPages = data ["tp"].ToObject<int>();
			}
			var dates = new List<EarlyDateItemModel>();

			var dateToken = data["tf"]?["dt"]?["dts"];

			// Dates is only replaced when the token is an array, so a payload without dates keeps
			// the previous list.
			if (dateToken is JArray)
			{
				foreach (var item in dateToken)
				{
					dates.Add(new EarlyDateItemModel
					{
						Id = (int)item["d"],
						DateName = (string)item["n"]
					});
				}
				Dates = dates;
			}

			var m = data["n-ot"]?.ToObject<JObject>();
			if (m != null)
			{
				var sport = new GenericSportModel();
				sport?.Initialize(m);
                Sport = sport;
			}
		}

		public Dictionary<string, object> UpdateSportOdds(JObject data)
		{
			if (data == null)
			{
				return null;
			}
			var maps = UpdateOdds(data, false);
			if (maps == null)
			{
				return null;
			}
			// An error entry is traced and the update dropped, leaving Sport and UpdatedIds as
			// they were.
			if (maps.ContainsKey(PageOddsUpdateErrorKey))
			{
				Mvx.Trace(maps [PageOddsUpdateErrorKey].ToString());
				return null;
			}

			var sports = maps [PageOddsUpdateSportsKey] as List<GenericSportModel>;

			if (sports == null || sports.Count <= 0)
			{
				return null;
			}
			var sport = sports [0];
			var ids = maps [PageOddsUpdateIdsKey] as Dictionary<string, bool>;
			Sport = sport;
			UpdatedIds = ids;
			return new Dictionary<string, object>{
				{ PageOddsUpdateFullyKey, maps [PageOddsUpdateFullyKey] },
				{ PageOddsUpdateSportsKey, sport }
			};
		}

		/// <summary>
		/// The page holds a single sport, so the id and inplay flag are ignored and every lookup
		/// returns it.
		/// </summary>
		public override GenericSportModel FindSportForId(SportId sportId, bool isInplay)
		{
			return Sport;
		}

		public override GenericSportModel SportAtIndex(int si)
		{
			return Sport;
		}

		public override OddsFloatState StateForOddsId(string id)
		{
			// "0" and unknown ids get no state; a true entry means the odds rose, false that they
			// fell.
			if (id == "0" || UpdatedIds == null || !UpdatedIds.ContainsKey(id))
			{
				return OddsFloatState.OddsStateNone;
			}
			return UpdatedIds[id] ? OddsFloatState.OddsStateUp : OddsFloatState.OddsStateDown;
		}
	}
}
