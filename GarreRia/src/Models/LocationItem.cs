using Newtonsoft.Json;

namespace GarreRia.Models
{
	/// <summary>
	/// The location item model, JSON.
	/// </summary>
	public class LocationItem
	{
		/// <summary>
		/// Id and name pair read from JSON for a location choice.
		/// </summary>
		[JsonProperty("id")]
		public int Id { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }
	}
}
