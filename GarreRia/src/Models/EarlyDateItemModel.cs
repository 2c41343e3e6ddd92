/*
 * Pairs a numeric date id with its display name; EarlyOddsModel fills these from the "dts" array.
 */
namespace GarreRia.Models
{
	public class EarlyDateItemModel
	{
		public int Id { get; set; }

		public string DateName { get; set; }
	}
}
