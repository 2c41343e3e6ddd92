namespace GarreRia.Models
{
	public enum OddsFloatState
	{
		/// <summary>
		/// Zero means no change, so an unset state shows no movement.
		/// </summary>
		OddsStateNone = 0,
		OddsStateUp = 1,
		OddsStateDown = 2,
		// The names the Android cells use for the same states.
		None = OddsStateNone,
		Up = OddsStateUp,
	}
}
