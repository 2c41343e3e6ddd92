using MvvmCross.Core.ViewModels;

namespace GarreRia.Models
{
	/// <summary>
	/// Row in a personal settings list; ItemType chooses whether ExecuteIndicator or the switch
	/// applies.
	/// </summary>
	public class PersonalItemModel
	{
		public enum ItemEnum{
			Indicator,
			Switch
		}

		public enum PositionEnum
		{
			Top,
			Bottom
		}

		/// <summary>
		/// Name
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }

		/// <summary>
		/// Image name
		/// </summary>
		/// <value>The name of the image.</value>
		public string ImageName { get; set; }

		public ItemEnum ItemType { get; set; }

		public PositionEnum PositionType { get; set; }

		public IMvxCommand ExecuteIndicator { get; set; }

		public bool IsSwitchSelected { get; set; }

		public IMvxCommand ExecuteSwitch { get; set; }
	}
}
