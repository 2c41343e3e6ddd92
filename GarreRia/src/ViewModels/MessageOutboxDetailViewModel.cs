/*
 * Shows one sent-message thread and lets the user reply to it. The constructor reads the detail
 * object that MessageOutboxViewModel stores in the data service just before navigating here, so
 * that object must be set before this view model is built. A successful reply is appended locally
 * to the thread and handed to the SendMessage callback instead of reloading the thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels
{
	public class MessageOutboxDetailViewModel : BaseViewModel
	{
		private readonly IDataService _DataService;
		private readonly INetworkResetService _ResetService;
		private readonly IDialogService _DialogService;
		private int _Id;
		private bool _IsCanReply;
		private string _InputContent;
		private MvxObservableCollection<MessageOutBoxModel> _Items;
		private ICommand _ReplyMessageCommand;

		public Action<MessageOutBoxModel> SendMessage{ get; set; }

		public MessageOutboxDetailViewModel (IDataService dataService, INetworkResetService resetService, IDialogService dialogService)
		{
			Title = "消息";
			_DataService = dataService;
			_ResetService = resetService;
			_DialogService = dialogService;
			var detail = _DataService.OutBoxMessageDetail;
			// Replaces the fixed title set above with the message subject.
			Title = detail.Subject;
			Id = detail.Id;
			Items = new MvxObservableCollection<MessageOutBoxModel> (detail.ReplyList);
			IsCanReply = detail.IsCanReply;
		}

		#region 数据属性

		public int Id {
			get{ return _Id; }
			set {
				_Id = value;
				RaisePropertyChanged (() => Id);
			}
		}

		public bool IsCanReply {
			get{ return _IsCanReply; }
			set {
				_IsCanReply = value;
				RaisePropertyChanged (() => IsCanReply);
			}
		}

		public string InputContent {
			get{ return _InputContent; }

			set {
				_InputContent = value;
				RaisePropertyChanged (() => InputContent);
			}
		}

		public MvxObservableCollection<MessageOutBoxModel> Items {
			get{ return _Items; }

			set {
				_Items = value;
				RaisePropertyChanged (() => Items);
			}
		}
		#endregion

		#region 命令

		public ICommand ReplyMessageCommand {
			get{ return _ReplyMessageCommand ?? (_ReplyMessageCommand = new MvxAsyncCommand (ExecuteReplyMessageCommand)); }
		}

		private async Task ExecuteReplyMessageCommand ()
		{
			if (IsBusy) {
				return;
			}
			// Only null or empty input is rejected; whitespace-only text passes this check and is
			// sent.
			if (string.IsNullOrEmpty (_InputContent)) {
				_DialogService.Toast ("请输入回复内容!");
				return;
			}

			var mtd = new ReplyMessageMethod {
				Id = Id,
				Message = _InputContent
			};
			IsBusy = true;
			var resp = await _ResetService.Execute (mtd);
			IsBusy = false;
			if (resp != null) {
				// The new entry is marked as the member's own and dated with the local date in the
				// yyyy-MMM-dd pattern, with no time part.
				var outBoxModel = new MessageOutBoxModel {
					IsMember = true,
					Message = _InputContent,
					AddTime = DateTime.Now.ToString ("yyyy-MMM-dd")
				};
				Items.Add (outBoxModel);
				if (SendMessage != null) {
					SendMessage (outBoxModel);
				}
				// Cleared only after success, so a failed send keeps the text for another try.
				InputContent = string.Empty;
			}
		}
		#endregion
	}
}
