/*
 * Builds a payment link for a typed amount and asks the device to open it, or shows a toast when
 * the amount text does not parse as a float. The title is set here; the services go to
 * BasePayViewModel, whose _Amount, _PayUrl and _PaymentId fields fill the query string.
 */
using System;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using GarreRia.Models;
using GarreRia.Methods;
using Newtonsoft.Json.Linq;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
	public class FixAmountPayViewModel : BasePayViewModel
    {
        public FixAmountPayViewModel(string title, 
                                     IDataService dataService, 
                                     IDeviceService deviceService,
                                     IDialogService dialogService,
                                     INetworkResetService resetService) 
            : base(dataService, deviceService, dialogService, resetService)
        {
            this.Title = title;
    }


        protected override void ExecuteCommitCommand()
        {
            try
            {
                float amount;
                // The parsed float only gates the request: text such as "12a" or an empty box is
                // rejected, but the URL below carries the raw _Amount string.
                if (!float.TryParse(this._Amount, out amount))
                {
                    this._DialogService.Toast("请填写正确的金额!");
                    return;
                }
                // With no pay URL set, a valid amount does nothing and shows no message.
                if (!string.IsNullOrEmpty(this._PayUrl))
                {
                    // Client is 5 on iOS and 6 on any other device type.
                    var client = this._DeviceService.DeviceType == DeviceType.Ios ? 5 : 6;
                    // payType is always 0 and BankCode always "ICBC"; the other values go into the
                    // query as they stand, e.g. Amount=100.50 when the user typed 100.50.
                    string url = string.Format("{0}?SiteCode={1}&payType={2}&MemberName={3}" +
                                   "&Amount={4}&BankCode={5}&Client={6}",
                                   this._PayUrl, this._PaymentId, 0, this._DataService.UserName, this._Amount, "ICBC", client);
                    this._DeviceService.OpenUrl(url);
                }
            }
            catch (Exception ex)
            {
                // Any exception is traced and swallowed, so the user sees no message.
                Mvx.Trace("ExecuteCommitCommand:" + ex.Message);
            }
        }
    }
}
