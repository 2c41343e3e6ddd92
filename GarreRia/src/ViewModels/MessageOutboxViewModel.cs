/*
 * Lists sent messages with the same paging scheme as the inbox: initialize and reload restart at
 * offset zero and replace the list, load-more appends, and IsBusy/IsLoadMore keep list requests
 * from overlapping. It also listens on the messenger and reloads when a send succeeds while the
 * list is still empty. Viewing an item fetches its full thread, stores it in the data service and
 * navigates to MessageOutboxDetailViewModel, which reads it back in its constructor. Deletes and
 * views share the IsRunning guard.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using GarreRia.Messages;

namespace GarreRia.ViewModels
{
	public class MessageOutboxViewModel : BaseViewModelWithStatus
	{
		/// <summary>
		/// An item offset rather than a page number: 0 on reload, then advanced by PageSize after
		/// each successful page.
		/// </summary>
		private int _PageIndex;
		/// <summary>
		/// Held so the messenger subscription lives as long as this view model.
		/// </summary>
		private readonly MvxSubscriptionToken _Token;
		private readonly IDataService _DataService;
		private readonly INetworkResetService _ResetService;
		private readonly IMvxNavigationService _NavigationService;
		private bool _IsRunning;
		private MvxObservableCollection<MessageModel> _Items;
		public IMvxCommand LoadDataCommand{ get; set; }

		public IMvxCommand LoadMoreDataCommand{ get; set; }

		public IMvxCommand InitializeDataCommand{ get; set; }
		public IMvxCommand<int> DeleteItemByIdCommand{ get; set; }
		public IMvxCommand<MessageModel> DeleteItemCommand{ get; set; }

		public IMvxCommand<MessageModel> ViewItemCommand{ get; set; }

		public MessageOutboxViewModel (IMvxMessenger messenger,
			IDataService dataService, INetworkResetService resetService, IMvxNavigationService navigationService)
		{
			_DataService = dataService;
			_ResetService = resetService;
			_NavigationService = navigationService;
			LoadDataCommand = new MvxAsyncCommand (ExecuteLoadDataCommand);
			LoadMoreDataCommand = new MvxAsyncCommand (ExecuteLoadMoreDataCommand);
			InitializeDataCommand = new MvxAsyncCommand (ExecuteInitializeDataCommand);
			DeleteItemCommand = new MvxAsyncCommand<MessageModel> (ExecuteDeleteItemCommand);
			DeleteItemByIdCommand = new MvxAsyncCommand<int> (ExecuteDeleteItemByIdCommand);
			ViewItemCommand = new MvxAsyncCommand<MessageModel> (ExecuteViewItemCommand);
			_Token = messenger.Subscribe<LocationMessage> (OnLocationMessage);
			EmptyStatusText = "";
		}

		#region 数据属性

		public bool IsRunning {
			get{ return _IsRunning; }
			set{ this.SetProperty (ref _IsRunning, value); }
		}

		public MvxObservableCollection<MessageModel> Items {
			get{ return _Items; }
			set{ this.SetProperty (ref _Items, value); }
		}

		#endregion

		#region 命令

		private void OnLocationMessage(LocationMessage message)
		{
			if (message.MessageType == MessageEnum.SEND_MESSAGE_SUCCESS) {
				// A list that already has items is not reloaded; the new message then appears only
				// after the next reload.
				if (Items == null || Items.Count <= 0) {
					LoadDataCommand.Execute ();
				}
			}
		}

		private async Task ExecuteInitializeDataCommand ()
		{
			if (IsBusy || IsLoadMore) {
				return;
			}
			_PageIndex = 0;
			var mtd = new SendMessageListMethod { PageIndex = _PageIndex };
			IsInLoadingStatus = IsBusy = true;
			var resp = await _ResetService.Execute (mtd);
			IsInLoadingStatus = IsBusy = false;
			if (resp != null && resp.Items != null) {
				// With a PageSize of 20, a page of 20 leaves load-more on and a page of 7 turns it
				// off.
				IsCanLoadingMore = resp.Items.Count >= mtd.PageSize;

				for (var index = 0; index < resp.Items.Count; index++) {
					var model = resp.Items [index];
					model.DeleteItemCommand = DeleteItemCommand;
					model.ViewItemCommand = ViewItemCommand;
				}
				Items = new MvxObservableCollection<MessageModel> (resp.Items);
				for (var index = 0; index < Items.Count; index++) {
					Items [index].Index = index;
				}
				_PageIndex += mtd.PageSize;
			}

			// A failed first request leaves Items null and shows the error state; after an earlier
			// success the old list remains and decides between empty and normal.
			if (_Items == null) {
				IsInErrorStatus = true;
				return;
			}

			if (_Items.Count == 0) {
				IsInEmptyStatus = true;
				return;
			}
			IsInNormalStatus = true;
		}

		private async Task ExecuteLoadDataCommand ()
		{
			if (IsBusy || IsLoadMore) {
				return;
			}
			_PageIndex = 0;
			var mtd = new SendMessageListMethod { PageIndex = _PageIndex };
			IsBusy = true;
			var resp = await _ResetService.Execute (mtd);
			IsBusy = false;
			if (resp != null && resp.Items != null) {
				IsCanLoadingMore = resp.Items.Count >= mtd.PageSize;
				// Advancing the offset before wiring the items changes nothing, since no await
				// lies between them.
				_PageIndex += mtd.PageSize;
				for (var index = 0; index < resp.Items.Count; index++) {
					var model = resp.Items [index];
					model.DeleteItemCommand = DeleteItemCommand;
					model.ViewItemCommand = ViewItemCommand;
				}
				Items = new MvxObservableCollection<MessageModel> (resp.Items);
				for (var index = 0; index < Items.Count; index++) {
					Items [index].Index = index;
				}
			}
		}

		private async Task ExecuteLoadMoreDataCommand ()
		{
			if (IsBusy || IsLoadMore) {
				return;
			}
			var mtd = new SendMessageListMethod { PageIndex = _PageIndex };
			IsLoadMore = true;
			var resp = await _ResetService.Execute (mtd);
			IsLoadMore = false;
			if (resp != null && resp.Items != null) {
				// As in the reloads, resp.Items is checked for null here. Items must already be
				// loaded for the append below.
				IsCanLoadingMore = resp.Items.Count >= mtd.PageSize;

				for (var index = 0; index < resp.Items.Count; index++) {
					var model = resp.Items [index];
					model.DeleteItemCommand = DeleteItemCommand;
					model.ViewItemCommand = ViewItemCommand;
				}
				Items.AddRange (resp.Items);
				_PageIndex += mtd.PageSize;
				for (var index = 0; index < Items.Count; index++) {
					Items [index].Index = index;
				}
			}
		}

		/// <summary>
		/// Takes a list position, not a message id; the position must be inside Items when the call
		/// starts. The item there is deleted as the delete by model does it, Index renumbered.
		/// </summary>
		private async Task ExecuteDeleteItemByIdCommand (int index)
		{
			if (IsRunning) {
				return;
			}
			await ExecuteDeleteItemCommand (Items [index]);
		}

		private async Task ExecuteDeleteItemCommand (MessageModel model)
		{
			if (IsRunning) {
				return;
			}
			// Same request as the inbox delete but with Type 2; the server response only decides
			// whether the row is removed.
			var mtd = new DeleteMessageMethod { Type = 2, MessageId = model.Id };
			IsRunning = true;
			var resp = await _ResetService.Execute (mtd);
			IsRunning = false;
			if (resp != null) {
				Items.Remove (model);
				// Renumbering keeps each Index equal to the item's position, so it stays usable as
				// a position for the delete by position.
				for (var index = 0; index < Items.Count; index++) {
					Items [index].Index = index;
				}
			}
		}

		private async Task ExecuteViewItemCommand (MessageModel model)
		{
			if (IsRunning) {
				return;
			}
			// IsRunning is raised before the request is built here, unlike the other commands; the
			// effect is the same since nothing is awaited in between.
			IsRunning = true;
			var mtd = new ViewOutboxMessageMethod { MessageId = model.Id };
			var resp = await _ResetService.Execute (mtd);
			IsRunning = false;
			if (resp != null) {
				// Puts the original message first in the reply thread, marked as the member's own,
				// so the detail view shows it before the replies.
				resp.ReplyList.Insert (0, new MessageOutBoxModel {
					IsMember = true,
					Message = resp.Message,
					AddTime = resp.Addtime
				});
				// Must be stored before navigating, because the detail view model reads it in its
				// constructor.
				_DataService.OutBoxMessageDetail = resp;
				await _NavigationService.Navigate<MessageOutboxDetailViewModel> (null);
			}
		}
		#endregion
	}
}
