/*
 * Backs the bank picker dialog for third-party payment. The owner fills Items and assigns
 * ItemSelectedCommand, and SelectedItem moves the IsSelected flag from the old bank to the new
 * one.
 */
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
	public class SelectBankDialogViewModel : BaseViewModel
	{
		public SelectBankDialogViewModel()
		{
		}

		public IMvxCommand ItemSelectedCommand { get; set; }

		private List<BankModel> _Items;

		public List<BankModel> Items {
			get { return _Items; }
			set { 
				SetProperty (ref _Items, value);
			}
		}

		private BankModel _SelectedItem;

		public BankModel SelectedItem {
			get { return _SelectedItem; }
			set { 
				// Setting the same item again clears its flag and then sets it, so it stays
				// selected.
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
	}
}
