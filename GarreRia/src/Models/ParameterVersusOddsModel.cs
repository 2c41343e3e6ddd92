/*
 * Versus odds in which each of the two selections carries parameter text beside its price, read
 * from an eight-element array. ParameterForId and SetParameter map a selection id to its side.
 * GenericEventModel.UpdateOdds changes parameters through IParameterOddsModel.
 */
using GarreRia.Extensions;
using Newtonsoft.Json.Linq;
using System;

namespace GarreRia.Models
{
    public class ParameterVersusOddsModel : VersusOddsModel, IParameterOddsModel
    {
        public string HomeParameter { get; set; }
		public string AwayParameter { get; set; }
		public string Parameter { get; set; }
		/// <summary>
		/// Positions 1 and 3 hold the parameters, 4 and 6 the ids, and 5 and 7 the prices; any
		/// other length leaves the model unchanged. A failure reading the home id is traced and
		/// leaves HomeOddsId as it was, while float.Parse throws on non-numeric price text.
		/// </summary>
		public override void Initialize(JArray data) {
			if (8 != data.Count) {
				return;
			}
			this.HomeParameter = data[1].ToObject<string>();
			this.AwayParameter = data[3].ToObject<string>();

			try
			{
			    this.HomeOddsId = data[4].ToObject<string>().OddsIdValue();
			}
			catch (Exception ex)
			{
			    MvvmCross.Platform.Mvx.Trace(ex.StackTrace);
			}

			var homeOdd = data[5]?.ToObject<string>();
			if (!string.IsNullOrEmpty(homeOdd)) {
				this.HomeOdds = float.Parse(homeOdd);
			}
			this.AwayOddsId = data[6].ToObject<string>().OddsIdValue();
			var awayOdd = data[7]?.ToObject<string>();
			if (!string.IsNullOrEmpty(awayOdd)) {
				this.AwayOdds = float.Parse(awayOdd);
			}
		}
		public virtual string ParameterForId(string id) {
			if (id == this.HomeOddsId) {
				return this.HomeParameter;
			} else if (id == this.AwayOddsId) {
				return this.AwayParameter;
			}
			return OddsModel.ParameterOddsNotFound;
		}
		public virtual bool SetParameter(string parameter, string id) {
			if (id == this.HomeOddsId) {
				this.HomeParameter = parameter;
				return true;
			}
			else if (id == this.AwayOddsId) {
				this.AwayParameter = parameter;
				return true;
			}
			return false;
		}
	}
}
