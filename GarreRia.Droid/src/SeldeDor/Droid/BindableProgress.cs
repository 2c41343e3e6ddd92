/*
 * Shows or hides a shared AndHUD loading dialog over the current top activity as a bindable bool
 * property changes.
 */
using AndroidHUD;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace SeldeDor.Droid
{
	public class BindableProgress
	{
		private bool _Visible;
		public bool Visible
		{
			get
			{
				return this._Visible;
			}
			set
			{
				// Setting the same value again does nothing, so the dialog is not shown twice or
				// dismissed twice.
				if (this._Visible == value)
				{
					return;
				}
				if (value)
				{
					// The flag becomes true even when no top activity exists and nothing is shown.
					this._Visible = true;
					IMvxAndroidCurrentTopActivity mvxAndroidCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
					if (mvxAndroidCurrentTopActivity != null)
					{
						Android.App.Activity activity = mvxAndroidCurrentTopActivity.Activity;
						if (activity != null)
						{
							AndHUD.Shared.Show(activity, "加载数据中...", -1, MaskType.Black, null, null, true, null);
						}
					}
					return;
				}
				this._Visible = false;
				Android.App.Dialog currentDialog = AndHUD.Shared.CurrentDialog;
				if (currentDialog != null && currentDialog.IsShowing)
				{
					AndHUD.Shared.Dismiss(null);
				}
			}
		}
	}
}
