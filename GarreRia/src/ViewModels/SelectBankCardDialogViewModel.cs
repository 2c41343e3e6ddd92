/*
 * Holds the member bank card list and the current choice for a selection dialog, keeping the
 * IsSelected flag on the chosen item in step with SelectedItem.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
	public class SelectBankCardDialogViewModel : MvxViewModel
	{
		public SelectBankCardDialogViewModel()
		{
		}

		private List<MemberBankModel> _Items;

		public List<MemberBankModel> Items {
			get { return _Items; }
			set {
				_Items = value;
				RaisePropertyChanged (() => Items);
			}
		}

		private BankModel _SelectedItem;

		public BankModel SelectedItem {
			get { return _SelectedItem; }
			set { 
				// Clears the flag on the old item before flagging the new one, so selecting only
				// through this property leaves at most one item flagged; null clears the
				// selection.
				if (_SelectedItem != null)
				{
					_SelectedItem.IsSelected = false;
				}
				_SelectedItem = value;
				if (_SelectedItem != null)
				{
					_SelectedItem.IsSelected = true;
				}
				RaisePropertyChanged (() => SelectedItem);
			}
		}

		/// <summary>
		/// Has no built-in handler; the owner assigns it.
		/// </summary>
		public IMvxCommand ItemSelectedCommand { get; set; }
	}
}
