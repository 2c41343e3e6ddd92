/*
 * A list item cell that shows the home and away odds of an odd/even market, each with a lock icon
 * and a float-state icon. The constructor looks up the child views, hides all four icons, then
 * binds them to an OddEvenOddsViewModel through MvvmCross. Each odds text and its lock icon are
 * bound to the same odds value through opposite converters. State changes arrive through the two
 * state properties, which hand the new value to the inherited UpdateOddsState together with that
 * side's text and state icon.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarreRia.Droid.Controls;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.ViewCells
{
    public class OddEvenOddsListItemView : BaseListItemView
    {
        private readonly OddsTextView _Home1x2Odds;
        private readonly ImageView _ImgHome1x2OddsLock;
        private readonly ImageView _ImgHome1x2OddsState;

        private readonly OddsTextView _Away1x2Odds;
        private readonly ImageView _ImgAway1x2OddsLock;
        private readonly ImageView _ImgAway1x2OddsState;

        private OddsFloatState _Home1x2OddsState;
        public OddsFloatState Home1x2OddsState

        {
            get => _Home1x2OddsState;
            // Runs whenever the bound HomeOddsState changes; the value is stored first so the
            // getter already returns it while the views are refreshed.
            set
            {
                _Home1x2OddsState = value;

                UpdateOddsState(_Home1x2Odds, _ImgHome1x2OddsState, _Home1x2OddsState);
            }
        }

        private OddsFloatState _Away1x2OddsState;
        public OddsFloatState Away1x2OddsState

        {
            get => _Away1x2OddsState;
            // Same as the home setter, but for the away text and away state icon.
            set
            {
                _Away1x2OddsState = value;

                UpdateOddsState(_Away1x2Odds, _ImgAway1x2OddsState, _Away1x2OddsState);
            }
        }

        public OddEvenOddsListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            _Home1x2Odds = Content.FindViewById<OddsTextView>(Resource.Id.odds_1x2_home);
            _ImgHome1x2OddsLock = Content.FindViewById<ImageView>(Resource.Id.item_odds1X2_HomeLock);
            _ImgHome1x2OddsState = Content.FindViewById<ImageView>(Resource.Id.item_odds1X2_HomeState);

            _Away1x2Odds = Content.FindViewById<OddsTextView>(Resource.Id.odds_1x2_away);
            _ImgAway1x2OddsLock = Content.FindViewById<ImageView>(Resource.Id.item_odds1x2_AwayLock);
            _ImgAway1x2OddsState = Content.FindViewById<ImageView>(Resource.Id.item_odds1x2_AwayState);

            // All icons start hidden so nothing shows before the bindings apply; the lock icons
            // then get their visibility from the reverse converter.
            _ImgAway1x2OddsState.Visibility = ViewStates.Invisible;
            _ImgHome1x2OddsState.Visibility = ViewStates.Invisible;

            _ImgAway1x2OddsLock.Visibility = ViewStates.Invisible;
            _ImgHome1x2OddsLock.Visibility = ViewStates.Invisible;
            
            var bindingSet = this.CreateBindingSet<OddEvenOddsListItemView, OddEvenOddsViewModel>();
            bindingSet.Bind(_Home1x2Odds).To(vm => vm.HomeOdds);
            // Home and away share one ClickOddsCommand, so the command is what tells the two
            // clicks apart.
            bindingSet.Bind(_Home1x2Odds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            // This line and the next bind the odds text and the lock icon to the same HomeOdds
            // value, one through OddsToVisibility and one through OddsToVisibilityReverse.
            bindingSet.Bind(_Home1x2Odds).For(x => x.Visibility).To(vm => vm.HomeOdds).WithConversion("OddsToVisibility");
            bindingSet.Bind(_ImgHome1x2OddsLock).For(x => x.Visibility).To(vm => vm.HomeOdds).WithConversion("OddsToVisibilityReverse");
            // Bind() with no target binds a property of this view itself, so the view model's
            // state reaches the Home1x2OddsState setter.
            bindingSet.Bind().For(x => x.Home1x2OddsState).To(vm => vm.HomeOddsState);

            bindingSet.Bind(_Away1x2Odds).To(vm => vm.AwayOdds);
            bindingSet.Bind(_Away1x2Odds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            bindingSet.Bind(_Away1x2Odds).For(x => x.Visibility).To(vm => vm.AwayOdds).WithConversion("OddsToVisibility");
            bindingSet.Bind(_ImgAway1x2OddsLock).For(x => x.Visibility).To(vm => vm.AwayOdds).WithConversion("OddsToVisibilityReverse");
            bindingSet.Bind().For(x => x.Away1x2OddsState).To(vm => vm.AwayOddsState);

            // No binding declared above takes effect until Apply is called.
            bindingSet.Apply();
        }
    }
}
