/*
 * Groups parameter odds: each unit array becomes a ParameterOddsModel, and parameter lookups and
 * updates are forwarded through Groups, stopping at the first entry whose odds id matches.
 */
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
	public class GroupParameterOddsModel : GroupOddsModel, IParameterOddsModel
	{
		public override int UnitLength {
			get {
				// Four values per unit, matching the count ParameterOddsModel.Initialize accepts.
				return 4;
			}
		}

		public string Parameter {
			get;
			set;
		}

		public override OddsModel UnitWithArray (JArray array)
		{
			OddsModel odds = new ParameterOddsModel ();
			odds?.Initialize (array);
			return odds;
		}

		public virtual string ParameterForId (string id)
		{
			foreach (ParameterOddsModel odds in Groups) {
				var str = odds.ParameterForId (id);
				if (str != ParameterOddsNotFound) {
					return str;
				}
			}
			// Reached when no entry matches or Groups is empty.
			return ParameterOddsNotFound;
		}

		public virtual bool SetParameter (string parameter, string id)
		{
			foreach (ParameterOddsModel odds in Groups) {
				if (odds.SetParameter (parameter, id)) {
					return true;
				}
			}
			return false;
		}
	}
}
