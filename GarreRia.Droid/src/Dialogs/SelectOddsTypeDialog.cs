/*
 * Fills the two-choice picker with the odds formats, wired the same way as the sort picker. Each
 * choice runs its view model command, and it shows as selected while its flag is true.
 */
using Android.Views;
using Android.Widget;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;

namespace GarreRia.Droid.Dialogs
{
    /// <summary>
    /// Odds format picker: European or Hong Kong.
    /// </summary>
    public class SelectOddsTypeDialog : SelectTwoChoicesDialog<SelectOddsTypeViewModel>
    {
        protected override int LayoutId => Resource.Layout.dialog_select_oddstype;

        protected override void BindChoices(View view)
        {
            var euroButton = view.FindViewById<TextView>(Resource.Id.dialog_select_odds_type_euro);
            var hongKongButton = view.FindViewById<TextView>(Resource.Id.dialog_select_odds_type_hk);
            Choose(euroButton, ViewModel.SelectEuroCommand);
            Choose(hongKongButton, ViewModel.SelectHongKongCommand);

            var set = this.CreateBindingSet<SelectOddsTypeDialog, SelectOddsTypeViewModel>();
            set.Bind(euroButton).For(x => x.Selected).To(vm => vm.IsEuro);
            set.Bind(hongKongButton).For(x => x.Selected).To(vm => vm.IsHongKong);
            // Apply starts the bindings, so the current format is highlighted as soon as the view
            // is built.
            set.Apply();
        }
    }
}
