/*
 * Shows the current email from the data service, refreshes it when a bind or unbind success
 * message arrives, and enables commit only while the email is non-empty. Committing navigates to
 * BindEmailViewModel.
 */
using System;
using GarreRia.Messages;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace GarreRia.ViewModels
{
	public class ChangeEmailViewModel : BaseViewModel
	{
		private readonly IMvxMessenger _Messenger;
		private readonly IDataService _DataService;
		private readonly MvxSubscriptionToken _Token;
		private readonly IMvxNavigationService _NavigationService;
		private bool _IsCommitEnable;
		private string _Email;
		private IMvxCommand _CommitCommand;

		public ChangeEmailViewModel (IMvxMessenger messenger,
			IDataService dataService, IMvxNavigationService navigationService)
		{
			{
				Title = "更换邮箱";
				_Messenger = messenger;
				_DataService = dataService;
				_NavigationService = navigationService;
				Email = _DataService.Email;
				// The token is kept in a field because dropping an MvvmCross subscription token
				// ends the subscription.
				_Token = _Messenger.Subscribe<LocationMessage> (OnLocationMessage);
			}
		}

		private void OnLocationMessage (LocationMessage message)
		{
			if (message.MessageType == MessageEnum.BIND_EMAIL_SUCCESS || message.MessageType == MessageEnum.UNBIND_EMAIL_SUCCESS) {
				Email = _DataService.Email;
			}
		}

		public bool IsCommitEnable {
			get{ return _IsCommitEnable; }
			set {
				_IsCommitEnable = value;
				RaisePropertyChanged (() => IsCommitEnable);
			}
		}

		public string Email {
			get{ return _Email; }
			set {
				_Email = value;
				RaisePropertyChanged (() => Email);
				// Every assignment recomputes the flag: a null or empty email gives false, so
				// clearing the email disables commit.
				IsCommitEnable = !string.IsNullOrEmpty (_Email);
			}
		}

		public IMvxCommand CommitCommand {
			get{ return _CommitCommand ?? (_CommitCommand = new MvxCommand (() => _NavigationService.Navigate<BindEmailViewModel> ())); }
		}
	}
}
