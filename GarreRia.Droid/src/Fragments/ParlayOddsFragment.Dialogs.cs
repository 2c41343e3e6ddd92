/*
 * Opens the odds-format and sort-order pickers of the parlay odds page. Each picker sits over a
 * blur of the fragment's content, taken when it opens, and is bound to the matching child view
 * model of this fragment's view model.
 */
using GarreRia.Droid.Dialogs;

namespace GarreRia.Droid.Fragments
{
    public partial class ParlayOddsFragment
    {
        /// <summary>
        /// The picker opens on the current odds format; a choice goes to the view model's
        /// HandleSelectOddsType.
        /// </summary>
        void HandleShowSelectOddsTypeDialog()
        {
            var dialog = new SelectOddsTypeDialog
            {
                BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView),
                DataContext = ViewModel.SelectOddsTypeViewModel,
            };
            // If the content view is not laid out yet, the blur is null and the picker opens with
            // no backdrop.
            dialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "SelectOddsTypeDialog");
        }

        void HandleShowSelectOddsSortTypeDialog()
        {
            var dialog = new SelectOddsSortTypeDialog
            {
                BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView),
                DataContext = ViewModel.SelectOddsSortTypeViewModel,
            };
            dialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "SelectOddsSortTypeDialog");
        }
    }
}
