/*
 * Status request for a single wager whose Module is a full address rather than a path and which
 * sets UseMineURL. It sends the order number as "ids[]" and a second long value as "_".
 */
namespace GarreRia.Methods
{
	using GarreRia.Attributes;
	using Newtonsoft.Json.Linq;

	public class WagerStatusMethod : NetMethodBase<JObject>
	{
		public override string Module => "http://sb-gc-spi.sportsbook.example/api/WagerStatus";

		public override bool UseMineURL => true;


		[URLParam("ids[]", Required = true)]
		public long OrderNo { get; set; }
		[URLParam("_", Required = true)]
		public long SecondTimeZone { get; set; }

	}
}
