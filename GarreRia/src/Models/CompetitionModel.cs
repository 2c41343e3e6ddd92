/*
 * Builds a competition from a JSON object. It reads the integer under "k" and casts it to
 * CompetitionId, takes the name from "n", and turns each object in the "es" array into a
 * GenericEventModel. Missing keys fall back to id 0, an empty name and an empty event list, so
 * AllEvents is never null once Initialize has run on a non-null object.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
    /// <summary>
    /// A competition from server JSON: "k" id, "n" name and "es" its events.
    /// </summary>
    public class CompetitionModel : BaseModel
    {
        public CompetitionId Id { get; set; }
        public string Name { get; set; }
        public List<GenericEventModel> AllEvents { get; set; }

        public override void Initialize(JObject data)
        {
            if (data == null)
            {
                return;
            }
            Id = (CompetitionId)(data["k"]?.ToObject<int>() ?? 0);
            Name = data["n"]?.ToObject<string>() ?? String.Empty;
            var events = new List<GenericEventModel>();
            var es = data["es"]?.ToObject<JArray>();
            if (es != null)
            {
                foreach (var item in es)
                {
                    // Entries in "es" that are not objects are skipped.
                    if (item is JObject)
                    {
                        var eventModel = new GenericEventModel();
                        eventModel.Initialize(item.ToObject<JObject>());
                        events.Add(eventModel);
                    }
                }
            }
            AllEvents = events;
        }
    }
}
