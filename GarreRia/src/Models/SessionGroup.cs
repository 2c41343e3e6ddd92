using System.Collections.ObjectModel;

namespace GarreRia.Models
{
	/// <summary>
	/// Grouped list of sessions with a header title and a collapsed flag.
	/// </summary>
	public class SessionGroup : ObservableCollection<SessionModel>
	{
		public string Title { get; set; } // as title for the group of items.

		public bool IsShrink { get; set; } // whether the group shrink or not.
	}
}
