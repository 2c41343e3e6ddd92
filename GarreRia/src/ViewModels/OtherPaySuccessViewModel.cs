/*
 * Shows the reply to an Alipay deposit request: the amount, the postscript text and a QR code
 * image, taken from the TopSpeedAlipayResponse passed in during navigation. Initialize copies
 * those three fields into bindable properties. The view supplies ShowTutorialDialog, which the
 * tutorial command invokes. The copy command puts the postscript on the clipboard and shows a
 * success toast.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using GarreRia.Methods;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
	public class OtherPaySuccessViewModel : BaseViewModel<TopSpeedAlipayResponse>
	{
		private readonly IDialogService _DialogService;

		private readonly IClipboardService _ClipboardService;

		public OtherPaySuccessViewModel(IDialogService dialogService, IClipboardService clipboardService)
		{
			Title = "极速支付宝";

			_DialogService = dialogService;
			_ClipboardService = clipboardService;

			SaveQRCodeCommand = new MvxCommand (ExecuteSaveQRCodeCommand);
			ShowTutorialCommand = new MvxCommand (ExecuteShowTutorialCommand);
			CopyPostScriptCommand = new MvxCommand (ExecuteCopyPostScriptCommand);
		}

		public override Task Initialize(TopSpeedAlipayResponse parameter)
		{
			// Runs the copy on a worker task, so the setters raise their change notifications from
			// that task.
			return Task.Run (() => {
				DepositAmount = parameter.Amount;
				PostScript = parameter.Comments;
				ImageBase64Data = parameter.Base64Img;
			});
		}

		/// <summary>
		/// Set by the view; while it is null, the tutorial command does nothing.
		/// </summary>
		public Action ShowTutorialDialog { get; set; }

		//	二维码图片 (Base64)
		private string _ImageBase64Data;

		public string ImageBase64Data {
			get { return _ImageBase64Data; }
			set { 
				SetProperty (ref _ImageBase64Data, value);
			}
		}

		//	存款金额
		private string _DepositAmount;

		public string DepositAmount {
			get { return _DepositAmount; }
			set { 
				SetProperty (ref _DepositAmount, value);
			}
		}

		//	留言附言
		private string _PostScript;

		public string PostScript {
			get { return _PostScript; }
			set {
				SetProperty (ref _PostScript, value);
			}
		}

		public IMvxCommand SaveQRCodeCommand { get; set; }

		private void ExecuteSaveQRCodeCommand()
		{
		}

		public IMvxCommand ShowTutorialCommand { get; set; }

		private void ExecuteShowTutorialCommand()
		{
			if (ShowTutorialDialog != null) {
				ShowTutorialDialog ();
			}
		}

		public IMvxCommand CopyPostScriptCommand { get; set; }

		private void ExecuteCopyPostScriptCommand()
		{
			// Copies the postscript held in the field, which is the Comments value from the
			// response.
			_ClipboardService.CopyToClipboard (_PostScript);
			_DialogService.ToastSuccess ("复制大额支付宝附言成功!");
		}
	}
}
