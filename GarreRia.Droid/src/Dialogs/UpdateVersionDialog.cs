/*
 * Prompts the user about a new app version, showing the version and a description, and reports the
 * choice through a bool callback. In forced mode only the forced-update button is shown; it
 * reports true but leaves the dialog open, so the user cannot continue past it. In optional mode
 * Update reports true and closes the dialog, and Cancel closes it and reports false. Outside
 * touches, cancellation and Back are all blocked, so the buttons are the only way out.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using GarreRia.ViewModels;

namespace GarreRia.Droid.Dialogs
{
	public class UpdateVersionDialog : BaseDialogFragment<UpdateVersionViewModel>, IDialogInterfaceOnKeyListener
	{
		/// <summary>
		/// Set only by the four-argument constructor; after recreation through the parameterless
		/// one it is false, so the optional buttons show.
		/// </summary>
		readonly bool _IsForced;
		readonly string _Version;
		readonly string _Description;
		readonly Action<bool> _Handler;
		public UpdateVersionDialog(bool isForced, string version, string description, Action<bool> handler)
		{
			_IsForced = isForced;
			_Version = version;
			_Description = description;
			_Handler = handler;
		}
		/// <summary>
		/// Android recreates the fragment through this constructor; the prompt then has no handler.
		/// </summary>
		public UpdateVersionDialog()
		{
		}
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			EnsureBindingContextSet(savedInstanceState);
			_Dialog = new Dialog(Activity, Resource.Style.FullHeightDialog);

			var view = this.BindingInflate(Resource.Layout.UpdateVersion, null);

			var buttonCancel = view.FindViewById<View>(Resource.Id.buttonCancel);
			var buttonUpdate = view.FindViewById<View>(Resource.Id.buttonUpdate);
			var buttonForcedUpdate = view.FindViewById<View>(Resource.Id.buttonForcedUpdate);
			var textViewVersion = view.FindViewById<TextView>(Resource.Id.textViewVersion);
			var textViewContent = view.FindViewById<TextView>(Resource.Id.textViewContent);

			// All three buttons start hidden, and the branch below shows either the forced button
			// alone or the Cancel and Update pair, never both sets.
			buttonCancel.Visibility = ViewStates.Gone;
			buttonUpdate.Visibility = ViewStates.Gone;
			buttonForcedUpdate.Visibility = ViewStates.Gone;

			if (_IsForced)
			{
				buttonForcedUpdate.Visibility = ViewStates.Visible;
			}
			else
			{
				buttonCancel.Visibility = ViewStates.Visible;
				buttonUpdate.Visibility = ViewStates.Visible;
			}

			// A version of 2.1 appears as the label followed by v2.1.
			textViewVersion.Text = string.Format("版本:v{0}",_Version);
			textViewContent.Text = _Description;

			// Cancel has two handlers: this one closes the dialog and the one below reports false
			// (go on without updating) to the handler.
			buttonCancel.Click += (sender, e) =>
			{
				_Dialog.Cancel();
			};
			// The optional update button reports true (open the update) and closes the dialog.
			buttonUpdate.Click += (sender, e) =>
			{
				_Handler?.Invoke(true);
				_Dialog.Cancel();
			};
			buttonCancel.Click += (sender, e) =>
			{
				_Handler?.Invoke(false);
			};
			// There is no Cancel here, so the forced dialog stays on screen after reporting true.
			buttonForcedUpdate.Click += (sender, e) =>
			{
				_Handler?.Invoke(true);
			};

			_Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
			_Dialog.SetContentView(view);
			_Dialog.SetCanceledOnTouchOutside(false);
			_Dialog.SetCancelable(false);
			_Dialog.SetOnKeyListener(this);

			var win = _Dialog.Window;
			var param = win.Attributes;
			param.Gravity = GravityFlags.Center;
			win.Attributes = param;

			return _Dialog;
		}

		public bool OnKey(IDialogInterface dialog, [GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			if (keyCode == Keycode.Back)
			{
				return true;
			}

			return false;
		}
	}
}
