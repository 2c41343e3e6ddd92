using MvvmCross.Core.ViewModels;

namespace GarreRia.Models
{
	/// <summary>
	/// Bindable menu row; changes raise property notifications for the view.
	/// </summary>
	public class MenuToolItemModel : MvxNotifyPropertyChanged
	{
		public enum ItemEnum{
			Indicator,
			Switch
		}
		/// <summary>
		/// Switch is selected
		/// </summary>
		/// <value><c>true</c> if is switch selected; otherwise, <c>false</c>.</value>
		private bool _IsSwitchSelected;
		/// <summary>
		/// Every set runs ExecuteSwitch with the new value, even when the value did not change.
		/// </summary>
		public bool IsSwitchSelected { 
			get { return _IsSwitchSelected; } 
			set {
				SetProperty(ref _IsSwitchSelected, value);
				ExecuteSwitch?.Execute(_IsSwitchSelected); 
			}
		}

		private bool _IsSwitchEnable;
		public bool IsSwitchEnable
		{
			get { return _IsSwitchEnable; }
			set
			{
				SetProperty(ref _IsSwitchEnable, value);
			}
		}

		/// <summary>
		/// Name
		/// </summary>
		/// <value>The name.</value>
		private string _Name;
		public string Name { 
			get { return _Name; } 
			set {
				SetProperty(ref _Name, value); 
			}
		}

		/// <summary>
		/// Description
		/// </summary>
		/// <value>The description.</value>
		private string _Description;
		public string Description { 
			get { return _Description; } 
			set {
				SetProperty(ref _Description, value); 
			}
		}

		/// <summary>
		/// Image name
		/// </summary>
		/// <value>The name of the image.</value>
		public string ImageName { get; set; }

		public ItemEnum ItemType { get; set; }
		public IMvxCommand ExecuteIndicator { get; set; }
		public IMvxCommand ExecuteSwitch { get; set; }
	}
}
