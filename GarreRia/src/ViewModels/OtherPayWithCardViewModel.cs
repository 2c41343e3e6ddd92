/*
 * A payment view model for paying with a bank card. It takes its display title as a parameter and
 * hands all four services to BasePayViewModel, whose commit flow it reuses. Its only added
 * behaviour is a card-number check before commit. A failed check shows a toast and stops;
 * otherwise control passes to the base ExecuteCommitCommand.
 */
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using GarreRia.Models;
using GarreRia.Methods;
using Newtonsoft.Json.Linq;
using GarreRia.Services;
using GarreRia.Helpers;

namespace GarreRia.ViewModels
{
	public class OtherPayWithCardViewModel : BasePayViewModel
    {
        public OtherPayWithCardViewModel(string title, 
                                         IDataService dataService, 
                                         IDeviceService deviceService, 
                                         IDialogService dialogService, 
                                         INetworkResetService resetService) : base(dataService, 
                                                                                   deviceService, 
                                                                                   dialogService,
                                                                                   resetService)
        {
            this.Title = title;
        }

        /// <summary>
        /// Checks the card number before the base commit runs, so an invalid number never reaches
        /// the base flow.
        /// </summary>
        protected override void ExecuteCommitCommand()
        {
            // A null BankCardNumber is checked as an empty string, so the validator is never
            // handed null.
            if (!VerificationHelper.IsValidateBankNumber(this.BankCardNumber ?? string.Empty))
            {
                this._DialogService.Toast("请填写正确的银行卡号!");
                return;
            }
            base.ExecuteCommitCommand();
        }
    }
}
