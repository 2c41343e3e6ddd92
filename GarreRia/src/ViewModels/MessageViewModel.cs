/*
 * Holds the inbox, outbox and compose view models for one screen, building each directly from the
 * services passed in, so all three share the same network service and the outbox and compose
 * models share the same messenger.
 */
using GarreRia.Messages;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Plugins.Messenger;

namespace GarreRia.ViewModels
{
	public class MessageViewModel : BaseViewModel
	{
		private MessageInboxViewModel _MessageInBox;
		private MessageOutboxViewModel _MessageOutBox;
		private MessageWriteViewModel _MessageWrite;

		public MessageInboxViewModel MessageInBox {
			get{ return _MessageInBox; }
			set{ this.SetProperty (ref _MessageInBox, value); }
		}

		public MessageOutboxViewModel MessageOutBox {
			get{ return _MessageOutBox; }
			set{ this.SetProperty (ref _MessageOutBox, value); }
		}

		public MessageWriteViewModel MessageWrite {
			get{ return _MessageWrite; }
			set{ this.SetProperty (ref _MessageWrite, value); }
		}

		public MessageViewModel (IMvxMessenger messenger, IDataService dataService, IDialogService dialogService,
			INetworkResetService resetService, IMvxNavigationService navigationService)
		{
			Title = "站内信";
			_MessageInBox = new MessageInboxViewModel (resetService);
			// Only the outbox and compose models receive the messenger; the outbox uses it to
			// reload after a successful send.
			_MessageOutBox = new MessageOutboxViewModel (messenger, dataService, resetService, navigationService);
			_MessageWrite = new MessageWriteViewModel (dialogService, resetService, messenger);
		}
	}
}
