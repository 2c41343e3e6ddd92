/*
 * Holds the odds of one event's further bet markets and keeps them current from pushed JSON.
 * Initialize builds the state from a full payload: the version, the inplay flag, the ids whose
 * odds fell ("hd") or rose ("hu"), and one GenericEventModel per entry of "eg.es". UpdateOdds
 * picks a full rebuild when the payload has "i", and otherwise a partial update of the existing
 * events from "au". It then copies the result's fields back onto this instance. OddsById searches
 * the events for an odds id.
 */
using System;
using System.Collections.Generic;
using GarreRia.Extensions;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
	public class MoreBetModel
	{
	   	public string EventId { get; set; }
	   	public OddsUiBetType UiBetType { get; set; }
	   	public OddsType OddsType { get; set; }
	   	public bool IsInParlay { get; set; }
	   	public bool IsInPlay { get; set; }
	   	public List<GenericEventModel> EventModels { get; set; }
		public int Version { get; set; }
		public Dictionary<string, bool> UpdatedIds { get; set; }

	   	/// <summary>
	   	/// Initialize the model with the form json data.
	   	/// </summary>
	   	/// <param name="data">Data.</param>
	   	public bool Initialize(JObject data)
	   	{
		   if (data == null)
		   {
			   return false;
		   }

		   // A payload without "v" is rejected before any field is changed.
		   int ver = data["v"]?.ToObject<int>() ?? -1;

		   if (ver == -1)
		   {
			   return false;
		   }
		   Version = ver;
		   // OR-ing keeps an already set flag, so Initialize can set IsInPlay but never clears it.
		   IsInPlay |= data["i"] != null;
		   var upIds = new Dictionary<string, bool>();
		   var hdArray = data["hd"]?.ToObject<JArray>();
		   if (hdArray != null)
		   {
			   var hds = UpdateOddsArray(hdArray);
			   foreach (var item in hds)
			   {
				   if (upIds.ContainsKey(item))
				   {
					   upIds[item] = false;
				   }
				   else
				   {
					   upIds.Add(item, false);
				   }
			   }
		   }
		   // Up ids are applied after down ids, so an id listed in both "hd" and "hu" ends up true
		   // (risen).
		   var huArray = data["hu"]?.ToObject<JArray>();
		   if (huArray != null)
		   {
			   var hus = UpdateOddsArray(huArray);
			   foreach (var item in hus)
			   {
				   if (upIds.ContainsKey(item))
				   {
					   upIds[item] = true;
				   }
				   else
				   {
					   upIds.Add(item, true);
				   }
			   }
		   }
		   UpdatedIds = upIds;
		   var new_eventModels = new List<GenericEventModel>();
		   var eg = data["eg"]?.ToObject<JObject>();
		   // A missing "eg" leaves the event list empty.
		   var es = eg?["es"]?.ToObject<JArray>();
		   JObject eventdata = null;

		   if (es != null && es.Count > 0)
		   {
			   for (int i = 0; i < es.Count; i++)
			   {

				   eventdata = es[i]?.ToObject<JObject>();

				   var eventModel = new GenericEventModel();
				   eventModel.Initialize(eventdata);
				   new_eventModels.Add(eventModel);
			   }
		   }
		   EventModels = new_eventModels;
		   return true;
	   }

	   public bool UpdateOdds(JObject data)
	   {
		   if (data == null)
		   {
			   return false;
		   }
		   var i = data["i"];
		   // The presence of "i" marks a full snapshot; otherwise the "au" object carries
		   // incremental changes.
		   MoreBetModel model = (i != null) ? UpdateOddsFully(data) : UpdateOddsPartially(data["au"]?.ToObject<JObject>());

		   // When neither path yields a model, the current state is left untouched.
		   if (model != null)
		   {
			   EventModels = model.EventModels;
			   IsInPlay = model.IsInPlay;
			   Version = model.Version;
			   UpdatedIds = model.UpdatedIds;
		   }

		   // The result reports whether the payload was a full snapshot, not whether anything
		   // changed; it is true even when the full rebuild returned null.
		   return i != null;
	   }

	   /// <summary>
	   /// Updates the odds array.
	   /// </summary>
	   /// <returns>The odds array.</returns>
	   /// <param name="array">Array.</param>
	   private List<string> UpdateOddsArray(JArray array)
	   {
		   if (array == null)
		   {
			   return null;
		   }
		   var count = array.Count;
		   var newUpIds = new List<string>(count);

		   for (var i = 0; i < count; i++)
		   {
			   // Each raw entry is normalized with OddsIdValue, and entries that normalize to "0"
			   // are dropped.
			   var upOddsId = (array[i]?.ToObject<string>()).OddsIdValue();
			   if (upOddsId != "0")
			   {
				   newUpIds.Add(upOddsId);
			   }
		   }

		   return newUpIds;
	   }

	   /// <summary>
	   /// Updates the odds fully.
	   /// </summary>
	   /// <returns>The odds fully.</returns>
	   /// <param name="data">Data.</param>
	   private MoreBetModel UpdateOddsFully(JObject data)
	   {
		   if (data == null)
		   {
			   return null;
		   }
		   var v = data["v"];
		   if (v == null)
		   {
			   return null;
		   }
		   var model = new MoreBetModel();
		   if (model.Initialize(data))
		   {
			   return model;
		   }
		   return null;
	   }

	   /// <summary>
	   /// Updates the odds partially.
	   /// </summary>
	   /// <returns>The odds partially.</returns>
	   /// <param name="data">Data.</param>
	   private MoreBetModel UpdateOddsPartially(JObject data)
	   {
		   if (data == null)
		   {
			   return null;
		   }
		   if (data["v"] == null)
		   {
			   return null;
		   }
		   // The returned model shares this instance's EventModels list rather than a copy. Its
		   // UpdatedIds holds only ids changed by this update, and when several events report the
		   // same id, the later event's value wins.
		   var version = data["v"].ToObject<int>();

		   var ugd = data["d"]?.ToObject<JArray>();	// UpdateGameData
		   if (ugd != null)
		   {
			   var eventModels = EventModels;
			   var updatedIds = new Dictionary<string, bool>();

			   foreach (var item in eventModels)
			   {
				   var newUpIds = item.UpdateOdds(ugd);
				   if ((newUpIds != null) && (newUpIds.Count > 0))
				   {
					   foreach (var pair in newUpIds)
					   {
						   if (updatedIds.ContainsKey(pair.Key))
						   {
							   updatedIds[pair.Key] = pair.Value;
						   }
						   else
						   {
							   updatedIds.Add(pair.Key, pair.Value);
						   }

					   }
				   }
			   }

			   return new MoreBetModel
			   {
				   EventModels = eventModels,
				   IsInPlay = IsInPlay,
				   UiBetType = UiBetType,
				   OddsType = OddsType,
				   Version = version,
				   UpdatedIds = updatedIds,
			   };
		   }
		   // Without a "d" array there is nothing to apply, so null is returned and UpdateOdds
		   // keeps the old version.
		   return null;
	   }

	   /// <summary>
	   /// Gets the odds by identifier.
	   /// </summary>
	   /// <param name="id">Identifier.</param>
	   /// <param name="oddsModel">Odds model.</param>
	   /// <param name="eventModel">Event model.</param>
	   public void OddsById(string id, out OddsModel oddsModel, out GenericEventModel eventModel)
	   {
			// Searches each event's AllOdds, then PropositionOdds, then NonPropositionOdds, and
			// returns the first match; both outputs are null when nothing matches.
			foreach (var item in EventModels)
			{
				if (item.AllOdds != null)
				{
					foreach (var allOdds in item.AllOdds)
					{
						var model = allOdds.OddsById(id); 
						if (model != null)
						{
							oddsModel = model;
							eventModel = item;
							return;
						}
					}
				}
				if (item.PropositionOdds != null)
				{
					foreach (var propOdds in item.PropositionOdds)
					{
						var model = propOdds.OddsById(id);
						if (model != null)
						{
							oddsModel = model;
							eventModel = item;
							return;
						}
					}
				}
				if (item.NonPropositionOdds != null)
				{
					foreach (var nonPropOdds in item.NonPropositionOdds)
					{
						var model = nonPropOdds.OddsById(id);
						if (model != null)
						{
							oddsModel = model;
							eventModel = item;
							return;
						}
					}
				}
			}
		
		   oddsModel = null;
		   eventModel = null;
	   }
   }
}
