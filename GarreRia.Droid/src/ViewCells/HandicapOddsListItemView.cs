/*
 * Builds a list row for a handicap odds entry whose inflated content holds a nested list. The
 * nested list gets a row layout and a custom adapter, and is then bound to the Items collection of
 * a HandicapOddsViewModel. Each entry therefore renders as a stack of parameter-versus-odds rows.
 */
using Android.Content;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.ViewCells
{
    public class HandicapOddsListItemView : BaseListItemView
    {
        private readonly MvxListView _OddsListView;

        #region Constructor
        public HandicapOddsListItemView(
            Context context,
            IMvxLayoutInflaterHolder layoutInflaterHolder,
            object dataContext,
            Android.Views.ViewGroup parent,
            int templateId) : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            _OddsListView = Content.FindViewById<MvxListView>(Resource.Id.lvOddsList);
            _OddsListView.ItemTemplateId = Resource.Layout.parameter_versus_odds_list_item_view;
            // The cast throws InvalidCastException if the base class's BindingContext is not an
            // IMvxAndroidBindingContext. The ItemsSource binding is applied only after this
            // adapter is installed, so items reach the list through it.
            _OddsListView.Adapter = new ParameterVersusOddsListAdapter(context, (IMvxAndroidBindingContext)BindingContext);

            var set = this.CreateBindingSet<HandicapOddsListItemView, HandicapOddsViewModel>();

            set.Bind(_OddsListView).For(x => x.ItemsSource).To(vm => vm.Items);

            set.Apply();
        }
        #endregion
    }
}
