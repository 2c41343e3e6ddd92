/*
 * Shows one row of a correct-score odds list: a single "other" odds cell plus a nested list of
 * score-versus-score odds rows. The constructor finds the child views, gives the nested list its
 * own template and adapter, and hides both icons. It then binds everything to
 * CorrectScoreOddsViewModel in one set.
 */
using Android.Content;
using Android.Widget;
using GarreRia.Droid.Controls;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.ViewCells
{
    public class CorrectScoreOddsListItemView : BaseListItemView
    {
        private readonly OddsTextView _OtherOdds;
        private readonly ImageView _ImgOtherOddsLock;
        private readonly ImageView _ImgOtherOddsState;
        private OddsFloatState _OtherOddsState;
        private readonly MvxListView _OddsListView;
        /// <summary>
        /// Set by the binding on this view itself; each set passes the odds text and state icon to
        /// UpdateOddsState.
        /// </summary>
        public OddsFloatState OtherOddsState { get { return _OtherOddsState; }
            set {
                _OtherOddsState = value;
                UpdateOddsState(_OtherOdds, _ImgOtherOddsState, _OtherOddsState); } }

        public CorrectScoreOddsListItemView(
            Context context, IMvxLayoutInflaterHolder layoutInflaterHolder
        , object dataContext, global::Android.Views.ViewGroup parent, int templateId)
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            _OtherOdds = Content.FindViewById<OddsTextView>(Resource.Id.otherOdds);
            _ImgOtherOddsLock = Content.FindViewById<ImageView>(Resource.Id.imgOtherOddsLock);
            _ImgOtherOddsState = Content.FindViewById<ImageView>(Resource.Id.imgOtherOddsState);
            _OddsListView = Content.FindViewById<MvxListView>(Resource.Id.lvOdds);
            _OddsListView.ItemTemplateId = Resource.Layout.list_item_correctscore_odds_versus;
            // The nested adapter receives this row's binding context; the cast throws if that
            // context is not an IMvxAndroidBindingContext.
            _OddsListView.Adapter = new CorrectScoreOddsVersusListAdapter(context, (IMvxAndroidBindingContext)BindingContext);
            // The lock icon's visibility is later driven by binding, while the state icon is only
            // hidden here.
            _ImgOtherOddsLock.Visibility = global::Android.Views.ViewStates.Invisible;
            _ImgOtherOddsState.Visibility = global::Android.Views.ViewStates.Invisible;
            var s = this.CreateBindingSet<CorrectScoreOddsListItemView, CorrectScoreOddsViewModel>();
            s.Bind(_OtherOdds).To(vm => vm.OtherOdds);
            s.Bind(_OtherOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            s.Bind(_OtherOdds).For(v => v.Visibility).To(vm => vm.OtherOdds).WithConversion("OddsToVisibility", null);
            // The text and the lock both follow OtherOdds, through converters named as each
            // other's reverse.
            s.Bind(_ImgOtherOddsLock).For(v => v.Visibility).To(vm => vm.OtherOdds).WithConversion("OddsToVisibilityReverse", null);
            // Bind() without a target binds this view's own OtherOddsState, so view-model changes
            // reach the setter above.
            s.Bind().For(x => x.OtherOddsState).To(x => x.OtherOddsState);
            s.Bind(_OddsListView).For(x => x.ItemsSource).To(vm => vm.Items);
            // None of the bindings above take effect until Apply runs.
            s.Apply();
        }
    }
}
