/*
 * Shows the dialog_select_bank list as a full-width sheet at the bottom of the screen, bound to a
 * SelectBankDialogViewModel. OnCreateDialog builds the dialog with the SlideDialog style and makes
 * this fragment the list's click listener. Show adds the fragment through a transaction and only
 * traces any failure. OnItemClick passes the tapped item to ItemSelectedCommand and then closes
 * the dialog.
 */
using System;

using Android.OS;
using Android.App;
using Android.Runtime;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Support.V4.App;
using Android.Widget;
using Android.Support.Design.Widget;

using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;

using GarreRia.Droid.Extensions;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Binding.Droid.Target;
using Android.Graphics.Drawables;
using Android.Text.Method;

namespace GarreRia.Droid.Dialogs
{
    public class SelectBankDialog : BaseDialogFragment<SelectBankDialogViewModel>,AdapterView.IOnItemClickListener
    {
        public override Dialog OnCreateDialog (Bundle savedInstanceState)
        {
            EnsureBindingContextSet (savedInstanceState);
            _Dialog = new Dialog (Activity, Resource.Style.SlideDialog);
            var view = this.BindingInflate (GarreRia.Droid.Resource.Layout.dialog_select_bank, null);
            var cancelButton = view.FindViewById<TextView> (Resource.Id.item_cancel_text);
            var dialogListView = view.FindViewById<MvxListView> (Resource.Id.dialog_list_view);

            cancelButton.Click += (sender, e) => {
                _Dialog.Cancel ();
            };

            _Dialog.RequestWindowFeature ((int)WindowFeatures.NoTitle);
            _Dialog.SetContentView (view);
            _Dialog.SetCanceledOnTouchOutside (true);

            var window = _Dialog.Window;
            var wlp = window.Attributes;
            // Bottom gravity plus MatchParent width place the list across the full width, against
            // the bottom edge.
            wlp.Gravity = GravityFlags.Bottom;
            wlp.Width = WindowManagerLayoutParams.MatchParent;
            window.Attributes = wlp;

            dialogListView.OnItemClickListener = this;

            return _Dialog;
        }

        public override void Show (Android.Support.V4.App.FragmentManager manager, string tag)
        {
            // If Commit throws, for example after the activity has saved its state, the exception
            // is only traced and the dialog does not appear.
            try {
                var transaction = manager.BeginTransaction ();
                transaction.Add (this, tag);
                transaction.Commit ();
            } catch (Exception e) {
                Mvx.Trace ("ABSDIALOGFRAG", "Exception", e);
                //Just incase commit() is called when the activity is going bye bye
            }
        }

        #region IOnItemClickListener implementation

        public void OnItemClick (AdapterView parent, View view, int position, long id)
        {
            // The position indexes ViewModel.Items directly, so the list's rows must match that
            // collection in order and count. A null entry skips the command.
            var item = ViewModel.Items[position];
            if (item != null) {
                ViewModel.ItemSelectedCommand.Execute (item);
            }

            // Runs on every click, so the dialog closes even when no item was passed on.
            _Dialog.Cancel ();
        }

        #endregion
    }
}
