/*
 * Holds one parameterised odds entry read from a four-value array, and returns or replaces its
 * parameter only when the given id equals its own odds id.
 */
using Newtonsoft.Json.Linq;
using GarreRia.Extensions;

namespace GarreRia.Models
{
	public class ParameterOddsModel : OddsModel, IParameterOddsModel
	{
		public string Parameter {
			get;
			set;
		}

		public override void Initialize (JArray data)
		{
			// Arrays of any other length are ignored and leave the properties as they were;
			// element 0 is never read.
			if (data.Count != 4) {
				return;
			}

			Parameter = data [1].ToObject<string>();
            OddsId = data [2].ToObject<string>().OddsIdValue ();
			Odds = data[3].ToObject<float>();
		}

		public virtual string ParameterForId (string id)
		{
			if (id == OddsId) {
				return Parameter;
			}
			return ParameterOddsNotFound;
		}

		public virtual bool SetParameter (string parameter, string id)
		{
			if (id == OddsId) {
				Parameter = parameter;
				return true;
			}
			return false;
		}

		public string ParameterIdValue(string str) {
            return str.IdWithPrefix ("h");
        }
	}
}
