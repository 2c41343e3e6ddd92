/*
 * Shows a proposition row that holds its own nested list. The row's binding context is a
 * PropositionOddsViewModel, and its Items feed an inner MvxListView whose rows use the versus-odds
 * layout and adapter.
 */
using Android.Content;
using Android.Views;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.ViewCells
{
    public class PropositionOddsListItemView : BaseListItemView
    {
        readonly MvxListView _OddsListView;
        public PropositionOddsListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            _OddsListView = Content.FindViewById<MvxListView>(Resource.Id.OddsListView);
            // Each nested row is inflated from the versus-odds layout, so the inner rows are
            // PropositionOddsVersusListItemView cells rather than this row's own template.
            _OddsListView.ItemTemplateId = Resource.Layout.PropositionOddsVersusListItemView;
            // The row's BindingContext is cast to IMvxAndroidBindingContext because the adapter
            // constructor takes that type; the cast throws if the context is any other kind.
            _OddsListView.Adapter =  new PropositionOddsVersusListAdapter(context, (IMvxAndroidBindingContext)BindingContext);

            var set = this.CreateBindingSet<PropositionOddsListItemView, PropositionOddsViewModel>();

            set.Bind(_OddsListView).For(x => x.ItemsSource).To(vm => vm.Items);
            set.Apply();
        }
    }
}
