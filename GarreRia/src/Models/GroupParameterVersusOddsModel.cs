/*
 * Grouped parameter odds whose eight-value units become ParameterVersusOddsModel entries, keeping
 * the inherited parameter lookup and update.
 */
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
	public class GroupParameterVersusOddsModel : GroupParameterOddsModel
	{
		public override int UnitLength {
			get {
				return 8;
			}
		}

		public override OddsModel UnitWithArray (JArray array)
		{
			OddsModel odds = new ParameterVersusOddsModel ();
			odds?.Initialize (array);
			return odds;
		}
	}
}
