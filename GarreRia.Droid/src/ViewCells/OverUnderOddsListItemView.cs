/*
 * Builds a list row for an over/under odds entry. Its nested list is set up with the
 * parameter-versus-odds row layout and a custom adapter, and is then bound to the Items collection
 * of an OverUnderOddsViewModel.
 */
using Android.Content;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.ViewCells
{
    public class OverUnderOddsListItemView : BaseListItemView
    {
        private readonly MvxListView _OddsListView;

        #region Constructor
        public OverUnderOddsListItemView(
            Context context,
            IMvxLayoutInflaterHolder layoutInflaterHolder,
            object dataContext,
            Android.Views.ViewGroup parent,
            int templateId) : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            _OddsListView = Content.FindViewById<MvxListView>(Resource.Id.lvOddsList);
            _OddsListView.ItemTemplateId = Resource.Layout.parameter_versus_odds_list_item_view;
            // The adapter shares this row's binding context after casting it. The cast throws if
            // that context is not an IMvxAndroidBindingContext.
            _OddsListView.Adapter = new ParameterVersusOddsListAdapter(context, (IMvxAndroidBindingContext)BindingContext);

            var set = this.CreateBindingSet<OverUnderOddsListItemView, OverUnderOddsViewModel>();

            set.Bind(_OddsListView).For(x => x.ItemsSource).To(vm => vm.Items);

            set.Apply();
        }
        #endregion
    }
}
