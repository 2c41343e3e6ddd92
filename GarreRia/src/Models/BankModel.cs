/*
 * Describes a bank read from JSON keys, plus a selection flag that raises property-change
 * notifications so bound views update when it toggles.
 */
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;

namespace GarreRia.Models
{
    public class BankModel : MvxNotifyPropertyChanged
	{
		
		[JsonProperty("banktype")]
		public int BankType { get; set; }

		[JsonProperty("bankname")]
		public string BankName { get; set; }

		[JsonProperty("bankcode")]
		public string BankCode { get; set; }

		private bool _IsSelected;
		public bool IsSelected
		{
			get { return _IsSelected; }
			set
			{
				SetProperty(ref _IsSelected, value);
			}
		}
    }
}
