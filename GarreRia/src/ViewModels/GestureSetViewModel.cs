/*
 * Drives a two-step gesture-password setup: the first gesture entered is held, the second must
 * match it, and only then is it written into the stored user info and saved. The view sends each
 * finished gesture as a string to Verification, StateType decides which step it belongs to, and
 * RefreshVerificationText shows the prompt for that step. A mismatch keeps the screen in the
 * confirm step with the first gesture still held, so the user only has to retry the second entry.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Navigation;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Plugins.Color;
using GarreRia.Services;
using GarreRia.Messages;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
	public class GestureSetViewModel : BaseViewModel
	{
		#region Fields

		readonly IDataService _DataService;
		readonly IDialogService _DialogService;
		readonly IDeviceService _DeviceService;

		#endregion

		#region

		/// <summary>
		/// StateType starts at NewGesturePwd and only ever moves forward to ConfirmGesturePwd.
		/// </summary>
		public enum StateEnum
		{
			NewGesturePwd,
			ConfirmGesturePwd
		}

		StateEnum StateType;

		public IMvxCommand Verification { get; set; }

		IMvxCommand<string> SaveGestureCommand { get; set; }

		string _VerificationText;

		string VeriGesturePassword;
		string NewGesturePassword;
		string ConfirmGesturePassword;
		#endregion

		#region Constructor

		public GestureSetViewModel(IDataService dataService, IDialogService dialogService, IDeviceService deviceService)
		{
			Title = "手势设置";
			_DataService = dataService;
			_DeviceService = deviceService;
			_DialogService = dialogService;
			Verification = new MvxCommand<string>(ExecuteVerificationCommand);
			SaveGestureCommand = new MvxAsyncCommand<string>(ExecuteSaveGestureCommand);

			StateType = StateEnum.NewGesturePwd;

			VeriGesturePassword = _DataService.UserInfo.GesturePassword;
			RefreshVerificationText();
		}
		#endregion

		private void RefreshVerificationText()
		{
			switch (StateType)
			{
				case StateEnum.NewGesturePwd:
					VerificationText = "请设置手势密码";
					break;
				case StateEnum.ConfirmGesturePwd:
					VerificationText = "请再次输入手势密码";
					break;
			}
		}

		public string VerificationText
		{
			get { return _VerificationText; }
			set { SetProperty(ref _VerificationText, value); }
		}

		void ExecuteVerificationCommand(string password)
		{
			switch (StateType)
			{
				case StateEnum.NewGesturePwd:
					// A gesture string under four characters is rejected with a toast, and the
					// step does not advance.
					if (password.Length >= 4)
					{
						NewGesturePassword = password;
						StateType = StateEnum.ConfirmGesturePwd;
						RefreshVerificationText();
					}
					else _DialogService.Toast("手势密码不能小于4个");
					break;
				case StateEnum.ConfirmGesturePwd:
					// Both a too-short entry and one that differs from the first gesture fall
					// through to the error text below; the break inside the match branch is what
					// skips that text on success.
					if (password.Length >= 4)
					{

						ConfirmGesturePassword = password;
						if (ConfirmGesturePassword.Equals(NewGesturePassword))
						{
							// The save runs through the async command before the screen is closed,
							// and the prompt is then refreshed for the state, which is still the
							// confirm step.
							SaveGestureCommand.Execute(NewGesturePassword);
							CloseCommand?.Execute();
							RefreshVerificationText();
							break;
						}
					}
					VerificationText = "手势密码输入不正确";
					break;
			}
		}

		async Task ExecuteSaveGestureCommand(string gesturePwd)
		{
			// The saved settings are kept and only the gesture is replaced.
			_DataService.UserInfo.GesturePassword = gesturePwd;
			await _DataService.SaveUserInformation();
		}
	}
}
