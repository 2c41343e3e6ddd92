/*
 * Shows the user-info edit screen, where the birthday field opens a date picker instead of taking
 * typed text, and the picked date goes back into the view model.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using GarreRia.Droid.Dialogs;
using GarreRia.ViewModels;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using SeldeDor.Droid;
using DatePickerDialog = GarreRia.Droid.Dialogs.DatePickerDialog;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class EditUserInfoActivity : BaseActivity<EditUserInfoViewModel>
    {
        protected override int _ResourceId => Resource.Layout.activity_edit_user_info;
        private EditText _BirthdayDatePicker;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            _BirthdayDatePicker           = FindViewById<EditText>(Resource.Id.birthDatePicker);
            // The field is not focusable, so a tap raises Click and opens the picker rather than
            // the keyboard.
            _BirthdayDatePicker.Focusable = false;
            _BirthdayDatePicker.Click    += (sender, e) =>
            {
                // The picker starts at the date the field now shows, so that text must parse as a
                // date.
                var dialog = new DatePickerDialog(DateTime.Parse(_BirthdayDatePicker.Text), (year, month, dayOfMonth) =>
                {
                    // The callback's month is treated as zero-based, so month 0 and day 15 give 15
                    // January.
                    ViewModel.Birthday = new DateTime(year, (month + 1), dayOfMonth);
                });
                dialog.Show(SupportFragmentManager.BeginTransaction(), "BirthdayDate");
            };

            var set = this.CreateBindingSet<EditUserInfoActivity, EditUserInfoViewModel>();
            set.Bind<BindableProgress>(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);

            set.Bind(_BirthdayDatePicker).To(vm => vm.Birthday).WithConversion("DataTimeToText", null);

            set.Apply();
        }
    }
}
