/*
 * Loads the received-message list page by page through the network service and exposes it as a
 * bindable collection. Initialize and reload both restart from offset zero and replace the list
 * when the request succeeds, while load-more appends the next page. All three share the
 * IsBusy/IsLoadMore guard, so only one list request runs at a time. Every loaded item gets this
 * view model's delete and view commands and an Index equal to its list position. Delete and view
 * use a separate IsRunning guard, so they can run while a list request is in flight.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels
{
	public class MessageInboxViewModel : BaseViewModelWithStatus
	{
		/// <summary>
		/// Despite its name this is an offset: it starts at 0 and grows by PageSize after each
		/// successful page, so with a PageSize of 20 the second request asks for 20 and the third
		/// for 40.
		/// </summary>
		private int _PageIndex;
		private readonly INetworkResetService _ResetService;
		private bool _IsRunning;
		private MvxObservableCollection<MessageModel> _Items;
		public IMvxCommand LoadDataCommand{ get; set; }

		public IMvxCommand LoadMoreDataCommand{ get; set; }

		public IMvxCommand InitializeDataCommand{ get; set; }

		public IMvxCommand<MessageModel> DeleteItemCommand{ get; set; }

		public IMvxCommand<MessageModel> ViewItemCommand{ get; set; }

		public MessageInboxDetailViewModel DialogViewModel{ get; set; }

		public Action ShowDialog{ get; set; }

		public MessageInboxViewModel (INetworkResetService resetService)
		{
			_ResetService = resetService;
			// The dialog model is created once and refilled for each viewed message.
			DialogViewModel = new MessageInboxDetailViewModel ();
			LoadDataCommand = new MvxAsyncCommand (ExecuteLoadDataCommand);
			LoadMoreDataCommand = new MvxAsyncCommand (ExecuteLoadMoreDataCommand);
			InitializeDataCommand = new MvxAsyncCommand (ExecuteInitializeDataCommand);
			DeleteItemCommand = new MvxAsyncCommand<MessageModel> (ExecuteDeleteItemCommand);
			ViewItemCommand = new MvxAsyncCommand<MessageModel> (ExecuteViewItemCommand);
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

		private async Task ExecuteInitializeDataCommand ()
		{
			if (IsBusy || IsLoadMore) {
				return;
			}
			_PageIndex = 0;
			var mtd = new ReceiveMessageListMethod { PageIndex = _PageIndex };
			IsInLoadingStatus = IsBusy = true;
			var resp = await _ResetService.Execute (mtd);
			IsInLoadingStatus = IsBusy = false;
			if (resp != null && resp.Items != null) {
				// A full page suggests more may follow: with a PageSize of 20, a page of 20 items
				// enables load-more and a page of 15 disables it.
				IsCanLoadingMore = resp.Items.Count >= mtd.PageSize;

				for (var index = 0; index < resp.Items.Count; index++) {
					var model = resp.Items [index];
					// Items carry the commands so each row can trigger delete and view on this
					// view model.
					model.DeleteItemCommand = DeleteItemCommand;
					model.ViewItemCommand = ViewItemCommand;
				}
				Items = new MvxObservableCollection<MessageModel> (resp.Items);
				for (var index = 0; index < Items.Count; index++) {
					Items [index].Index = index;
				}
				_PageIndex += mtd.PageSize;
			}

			// Also reached after a failed request: Items is null only if no load has ever
			// succeeded, which shows the error state, while an earlier list stays and decides
			// between empty and normal.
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

		/// <summary>
		/// Same as initialize but without the loading, error and empty status changes, for
		/// refreshing a list already on screen.
		/// </summary>
		private async Task ExecuteLoadDataCommand ()
		{
			if (IsBusy || IsLoadMore) {
				return;
			}
			_PageIndex = 0;
			var mtd = new ReceiveMessageListMethod { PageIndex = _PageIndex };
			IsBusy = true;
			var resp = await _ResetService.Execute (mtd);
			IsBusy = false;
			if (resp != null && resp.Items != null) {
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
		}

		private async Task ExecuteLoadMoreDataCommand ()
		{
			if (IsBusy || IsLoadMore) {
				return;
			}
			var mtd = new ReceiveMessageListMethod { PageIndex = _PageIndex };
			IsLoadMore = true;
			var resp = await _ResetService.Execute (mtd);
			IsLoadMore = false;
			if (resp != null && resp.Items != null) {
				// As in the reloads, resp.Items is checked for null here.
				IsCanLoadingMore = resp.Items.Count >= mtd.PageSize;

				for (var index = 0; index < resp.Items.Count; index++) {
					var model = resp.Items [index];
					model.DeleteItemCommand = DeleteItemCommand;
					model.ViewItemCommand = ViewItemCommand;
				}
				Items.AddRange (resp.Items);
				// After appending, every item is renumbered so Index keeps matching positions 0 to
				// Count-1.
				for (var index = 0; index < Items.Count; index++) {
					Items [index].Index = index;
				}
				_PageIndex += mtd.PageSize;
			}
		}

		private async Task ExecuteDeleteItemCommand (MessageModel model)
		{
			if (IsRunning) {
				return;
			}
			var mtd = new DeleteMessageMethod { Type = 1, MessageId = model.Id };
			IsRunning = true;
			var resp = await _ResetService.Execute (mtd);
			IsRunning = false;
			if (resp != null) {
				// The row is removed only when the server returns a response; a null response
				// leaves the list unchanged.
				Items.Remove (model);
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
			var mtd = new ViewMessageMethod { MessageId = model.Id };
			IsRunning = true;
			var resp = await _ResetService.Execute (mtd);
			IsRunning = false;
			if (resp != null) {
				// Marks the message as read locally without a reload; ShowDialog is set by the
				// view, and without it the dialog model is filled but nothing is shown.
				model.Status = 1;
				DialogViewModel.Reset (resp.Subject, resp.Message);
				if (ShowDialog != null) {
					ShowDialog ();
				}
			}
		}

		#endregion
	}
}
