/*
 * Shows a bottom-anchored date picker seeded with a given date and passes the chosen year, month
 * and day to a callback when the user confirms. Cancel and a touch outside close it without
 * calling back.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;

namespace GarreRia.Droid.Dialogs
{
	public class DatePickerDialog : BaseDialogFragment<MvxViewModel>
	{
		readonly DateTime _date;
		/// <summary>
		/// Starts as a no-op, which the parameterless constructor keeps; the other constructor
		/// replaces it with whatever handler it receives, null included.
		/// </summary>
		readonly Action<int, int, int> _DateSelectedHandler = (year, month, day) => { };
		public DatePickerDialog(DateTime date, Action<int, int, int> handler)
		{
			_date = date;
			_DateSelectedHandler = handler;
		}
		/// <summary>
		/// Android recreates the fragment through this constructor; confirming then reports nowhere.
		/// </summary>
		public DatePickerDialog()
		{
		}
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			EnsureBindingContextSet(savedInstanceState);
			_Dialog = new Dialog(Activity, Resource.Style.ActionSheetStyle);

			var view = this.BindingInflate(Resource.Layout.DatePicker, null);

			var datePicker = view.FindViewById<DatePicker>(Resource.Id.datepicker);
			var btnCanel = view.FindViewById<TextView>(Resource.Id.sheet_cancel);
			var btnConfirm = view.FindViewById<TextView>(Resource.Id.sheet_confirm);

			// With the parameterless constructor, _date is default(DateTime), so the picker opens
			// on that value.
			datePicker.DateTime = _date;

			btnCanel.Click += (sender, e) =>
			{
				_Dialog.Cancel();
			};
			btnConfirm.Click += (sender, e) =>
			{
				// The values come straight from the Android picker, whose Month is zero-based, so
				// confirming any day in March passes month 2.
				_DateSelectedHandler?.Invoke(datePicker.Year, datePicker.Month, datePicker.DayOfMonth);
				_Dialog.Cancel();
			};

			_Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
			_Dialog.SetContentView(view);
			_Dialog.SetCanceledOnTouchOutside(true);

			var win = _Dialog.Window;
			var param = win.Attributes;
			param.Gravity = GravityFlags.Bottom;
			param.Width = ViewGroup.LayoutParams.MatchParent;
			win.Attributes = param;

			return _Dialog;
		}
	}
}
