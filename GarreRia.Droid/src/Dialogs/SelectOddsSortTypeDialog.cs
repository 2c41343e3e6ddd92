/*
 * Fills the two-choice picker with the sort orders. SelectTwoChoicesDialog calls BindChoices right
 * after inflating LayoutId, before it sets up the blurred backdrop and the closing header.
 */
using Android.Views;
using Android.Widget;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;

namespace GarreRia.Droid.Dialogs
{
    /// <summary>
    /// Sort order picker: by competition or by match time.
    /// </summary>
    public class SelectOddsSortTypeDialog : SelectTwoChoicesDialog<SelectOddsSortTypeViewModel>
    {
        protected override int LayoutId => Resource.Layout.dialog_select_oddssorttype;

        protected override void BindChoices(View view)
        {
            var competitionButton = view.FindViewById<TextView>(Resource.Id.dialog_select_odds_sort_competition);
            var timeButton = view.FindViewById<TextView>(Resource.Id.dialog_select_odds_sort_time);
            // A tap cancels the dialog before it runs the command, so the view model acts once the
            // picker is closing.
            Choose(competitionButton, ViewModel.SelectByCompetitionCommand);
            Choose(timeButton, ViewModel.SelectByTimeCommand);

            var set = this.CreateBindingSet<SelectOddsSortTypeDialog, SelectOddsSortTypeViewModel>();
            // Selected highlights whichever order the view model reports as current.
            set.Bind(competitionButton).For(x => x.Selected).To(vm => vm.IsByCompetition);
            set.Bind(timeButton).For(x => x.Selected).To(vm => vm.IsByTime);
            set.Apply();
        }
    }
}
