using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
    /// <summary>
    /// Market made of several units. The flat array is cut into consecutive slices of UnitLength
    /// elements, each built by UnitWithArray and kept in order in Groups; a short tail is dropped.
    /// Lookups by id answer with the unit that owns the id.
    /// </summary>
    public class GroupOddsModel : OddsModel
    {
        public List<OddsModel> Groups { get; set; } = new List<OddsModel>();

        /// <summary>
        /// Two elements, [id, price], the row a single OddsModel reads.
        /// </summary>
        public virtual int UnitLength
        {
            get
            {
                return 2;
            }
        }

        public virtual OddsModel UnitWithArray(JArray array)
        {
            OddsModel odds = new OddsModel();
            odds.Initialize(array);
            return odds;
        }

        public override void Initialize(JArray data)
        {
            var length = UnitLength;
            var groups = new List<OddsModel>();
            for (var i = 0; i + length <= data.Count; i += length)
            {
                var unit = new JArray();
                for (var j = i; j < i + length; j++)
                {
                    unit.Add(data[j]);
                }
                var odds = UnitWithArray(unit);
                if (odds != null)
                {
                    groups.Add(odds);
                }
            }
            Groups = groups;
        }

        public override OddsModel OddsById(string id)
        {
            foreach (var odds in Groups)
            {
                var result = odds.OddsById(id);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        public override float OddsForId(string id)
        {
            var odds = OddsById(id);
            if (odds != null)
            {
                return odds.OddsForId(id);
            }
            return Single.MaxValue;
        }

        public override bool SetOdds(float odds, string id)
        {
            foreach (var unit in Groups)
            {
                if (unit.SetOdds(odds, id))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
