/*
 * Keeps odds for the today page, which holds two sports: index 0 is inplay and index 1 is not
 * inplay. Initialize reads the page count and builds each sport from "i-ot" and "n-ot".
 * UpdateInplaySport and UpdateNonInplaySport route later payloads through the base UpdateOdds and
 * store the result, with its changed-id map, in the matching slot. StateForOddsId looks an id up
 * in both maps to pick an up or down state.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
	public class TodayOddsModel : PageOddsModel
	{
		public GenericSportModel InplaySport { get; set; }
		public Dictionary<string, bool> InplaySportUpdatedIds { get; set; }

		public GenericSportModel NonInplaySport { get; set; }
		public Dictionary<string, bool> NonInplaySportUpdatedIds { get; set; }

		public override OddsPageType PageType {
			get { return OddsPageType.Today; }
		}

		public override int SportCount {
			get { return 2; }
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
			// A sport missing from the payload keeps its previous value rather than being cleared.
			var i = data["i-ot"]?.ToObject<JObject>();
			if (i != null)
			{
				GenericSportModel sport = new GenericSportModel();
				if (sport != null)
				{
					sport.Initialize(i);
					InplaySport = sport;
				}
			}
			var n = data["n-ot"]?.ToObject<JObject>();
			if (n != null)
			{
				GenericSportModel sport = new GenericSportModel();
				if (sport != null)
				{
					sport.Initialize(n);
					NonInplaySport = sport;
				}
			}
		}

		public Dictionary<string, object> UpdateInplaySport(JObject data)
	   	{
	   		return UpdateSportOdds(data, true);
	   	}

		public Dictionary<string, object> UpdateNonInplaySport(JObject data)
		{
			return UpdateSportOdds(data, false);
		}

		public Dictionary<string, object> UpdateSportOdds(JObject data, bool isInplay)
		{
		    if (data == null)
			{
			   return null;
		    }
		    var maps = UpdateOdds(data, isInplay);
		    if (maps == null)
		    {
			    return null;
		    }
		    // On an error entry the message is traced and null returned, so neither slot is
		    // touched.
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
           	// Only the first returned sport is kept, since each slot holds one sport.
           	var sport = sports[0];
		    var ids = maps [PageOddsUpdateIdsKey] as Dictionary<string, bool>;
		    if (isInplay)
		    {
			    InplaySport = sport;
			    InplaySportUpdatedIds = ids;
		    }
		    else
		    {
			    NonInplaySport = sport;
			    NonInplaySportUpdatedIds = ids;
		    }
		    // Callers get the fully-updated flag from the base result and the single stored sport.
		    return new Dictionary<string, object>{
				{ PageOddsUpdateFullyKey, maps [PageOddsUpdateFullyKey] },
				{ PageOddsUpdateSportsKey, sport }
			};
		}

		public override GenericSportModel FindSportForId(SportId sportId, bool isInplay)
		{
			if (!isInplay)
			{
				return NonInplaySport;
			}
			return InplaySport;
		}

		public override GenericSportModel SportAtIndex(int si)
		{
			switch (si)
			{
				case 0:
					return InplaySport;
				case 1:
					return NonInplaySport;
				default:
					return null;
			}
		}

		public override OddsFloatState StateForOddsId(string id)
		{
			if (id != "0")
			{
				// The inplay map is checked first, so an id present in both maps takes its
				// direction from the inplay update.
				if (InplaySportUpdatedIds != null && InplaySportUpdatedIds.ContainsKey(id))
				{
					return InplaySportUpdatedIds[id] ? OddsFloatState.OddsStateUp : OddsFloatState.OddsStateDown;
				}
				if (NonInplaySportUpdatedIds != null && NonInplaySportUpdatedIds.ContainsKey(id))
				{
					return NonInplaySportUpdatedIds[id] ? OddsFloatState.OddsStateUp : OddsFloatState.OddsStateDown;
				}
			}
			return OddsFloatState.OddsStateNone;
		}
	}
}
