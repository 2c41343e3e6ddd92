/*
 * Builds the list of deposit method pages from the data service's deposit entries, choosing a pay
 * view model type for each entry type. When deposits are disabled, the list stays empty and the
 * page shows maintenance status. Entries whose type matches no case are skipped. Each built view
 * model gets its entry as PayData, which its own load step reads later.
 */
using System;
using System.Collections.Generic;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.Navigation;

namespace GarreRia.ViewModels
{
	public class DepositViewModel : BaseViewModelWithStatus
	{
		public DepositViewModel(IDataService dataService, IDeviceService deviceService, IDialogService dialogService, 
			INetworkResetService resetService, IMvxNavigationService navigationService)
		{
			Title = "存款";
			// Normal status is turned on only when deposits are enabled, so the disabled path ends
			// in maintenance status.
			IsInNormalStatus = false;

			var list = new List<BasePayViewModel> ();

			if (dataService.IsDepositEnable) {
				IsInNormalStatus = true;

				foreach (var item in dataService.DepositDataList) {
					BasePayViewModel viewModel = null;
					switch (item.Type) {
						case DepositEnum.BANK:
							viewModel = new TopSpeedPayViewModel (item.Name, dataService, deviceService, dialogService, resetService);
							break;
						case DepositEnum.THIRD:
							// Action id "1" keeps the base commit that opens a URL; the "5" used
							// below makes OtherPayViewModel switch to its async request commit.
							viewModel = new OtherPayViewModel ("1", item.Name, dataService, deviceService, dialogService, resetService, navigationService);
							break;
						case DepositEnum.THIRDBANK:
							viewModel = new ThirdPayViewModel (item.Name, dataService, deviceService, dialogService, resetService);
							break;
						case DepositEnum.THIRDFIX:
							viewModel = new FixAmountPayViewModel (item.Name, dataService, deviceService, dialogService, resetService);
							break;
						case DepositEnum.BIGALIPAY:
							viewModel = new OtherPayViewModel ("5", item.Name, dataService, deviceService, dialogService, resetService, navigationService);
							break;
						case DepositEnum.BANKWITHNUMBER:
							viewModel = new OtherPayWithCardViewModel (item.Name, dataService, deviceService, dialogService, resetService);
							break;
						default:
							break;
					}

					if (viewModel != null) {
						viewModel.PayData = item;
						list.Add (viewModel);
					}
				}
			} else {
				IsInMaintainStatus = true;
			}

			// Assigned on both paths, so the list is never null; it is only empty when deposits
			// are off.
			PayItemList = list;
		}

		public ThirdPayViewModel ThirdPay { get; set; }

		public TopSpeedPayViewModel TopSpeedPay { get; set; }

		public OtherPayViewModel TopSpeedAlipay { get; set; }

		public List<BasePayViewModel> PayItemList { get; set; }

	}
}
