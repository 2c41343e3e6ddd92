/*
 * Shows the transaction record search form with start and end date spinners. Both spinners are
 * given the same item and drop-down templates in code, so the selected value and the opened list
 * look alike on each. The binding set is applied with no bindings declared in this class.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using MvvmCross.Droid.Support.V7.AppCompat;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using GarreRia.Models;
using Android.Content.PM;
using GarreRia.Droid.Dialogs;
using MvvmCross.Platform;
using Android.Icu.Util;
using GarreRia.Droid.Controls;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TransRecordSearchActivity : BaseActivity<TransRecordSearchViewModel>
    {
        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.TransRecordSearchLayout;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            CustomMvxSpinner startSpinner = this.FindViewById<CustomMvxSpinner>(Resource.Id.spinner_start_date);
            // ItemTemplateId styles the closed spinner's selected value; DropDownItemTemplateId
            // styles each row of the opened list.
            startSpinner.ItemTemplateId = Resource.Layout.TransRecordSearchItemTemplate;
            startSpinner.DropDownItemTemplateId = Resource.Layout.TransRecordSearchDropdownTemplate;

            CustomMvxSpinner endSpinner = this.FindViewById<CustomMvxSpinner>(Resource.Id.spinner_end_date);
            endSpinner.ItemTemplateId = Resource.Layout.TransRecordSearchItemTemplate;
            endSpinner.DropDownItemTemplateId = Resource.Layout.TransRecordSearchDropdownTemplate;

            var bindingSet = this.CreateBindingSet<TransRecordSearchActivity, TransRecordSearchViewModel>();
            // Empty set; any binding of the spinners' items comes from the layout, not from here.
            bindingSet.Apply();
        }
    }
}
