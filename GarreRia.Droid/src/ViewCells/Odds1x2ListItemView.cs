/*
 * Binds one list row that shows 1x2 odds for home, draw and away to an Odds1x2ViewModel through
 * MvvmCross. The constructor finds each outcome's odds text, lock icon and state arrow in the
 * inflated Content, hides every icon, and then builds one binding set. Each odds value sets its
 * own text, the text's visibility and its lock icon's visibility. All three texts share
 * ClickOddsCommand. The view model's three odds states flow into this view's state properties,
 * whose setters store the value and hand the matching text and arrow to UpdateOddsState.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using GarreRia.Droid.Controls;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.ViewCells {
    public class Odds1x2ListItemView: BaseListItemView {
        #region variable

        /// <summary>
        /// Each outcome has an odds text, a lock icon and an arrow image. The draw outcome also has
        /// a tip text.
        /// </summary>
        private readonly OddsTextView _Home1x2Odds;
        private readonly ImageView _ImgHome1x2OddsLock;
        private readonly ImageView _ImgHome1x2OddsState;
        private readonly OddsTextView _Draw1x2Odds;
        private readonly TextView _Draw1x2OddsTip;
        private readonly ImageView _ImgDraw1x2OddsLock;
        private readonly ImageView _ImgDraw1x2OddsState;
        private readonly OddsTextView _Away1x2Odds;
        private readonly ImageView _ImgAway1x2OddsLock;
        private readonly ImageView _ImgAway1x2OddsState;
        /// <summary>
        /// This is the backing field for a binding target. Every assignment runs UpdateOddsState,
        /// even when it sets the same value again.
        /// </summary>
        private OddsFloatState _Home1x2OddsState;
        public OddsFloatState Home1x2OddsState {
            get => _Home1x2OddsState;
            set {
                _Home1x2OddsState = value;
                UpdateOddsState(_Home1x2Odds, _ImgHome1x2OddsState, _Home1x2OddsState);
            }
        }
        private OddsFloatState _Draw1x2OddsState;
        /// <summary>
        /// The draw setter passes its arrow image, like home and away.
        /// </summary>
        public OddsFloatState Draw1x2OddsState {
            get => _Draw1x2OddsState;
            set {
                _Draw1x2OddsState = value;
                UpdateOddsState(_Draw1x2Odds, _ImgDraw1x2OddsState, _Draw1x2OddsState);
            }
        }
        /// <summary>
        /// The away state follows the same store-then-update pattern as home and draw.
        /// </summary>
        private OddsFloatState _Away1x2OddsState;
        public OddsFloatState Away1x2OddsState {
            get => _Away1x2OddsState;
            set {
                _Away1x2OddsState = value;
                UpdateOddsState(_Away1x2Odds, _ImgAway1x2OddsState, _Away1x2OddsState);
            }
        }

        #endregion

        /// <summary>
        /// Every view is looked up in Content before any binding is made, so the template must
        /// contain all ten ids.
        /// </summary>
        public Odds1x2ListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflaterHolder, dataContext, parent, templateId) {
            _Home1x2Odds = Content.FindViewById<OddsTextView>(Resource.Id.HomeOdds);
            _ImgHome1x2OddsLock = Content.FindViewById<ImageView>(Resource.Id.ImgHomeOddsLock);
            _ImgHome1x2OddsState = Content.FindViewById<ImageView>(Resource.Id.ImgHomeOddsState);
            _Draw1x2Odds = Content.FindViewById<OddsTextView>(Resource.Id.DrawOdds);
            _Draw1x2OddsTip = Content.FindViewById<TextView>(Resource.Id.DrawOddsTip);
            _ImgDraw1x2OddsLock = Content.FindViewById<ImageView>(Resource.Id.ImgDrawOddsLock);
            _ImgDraw1x2OddsState = Content.FindViewById<ImageView>(Resource.Id.ImgDrawOddsState);
            _Away1x2Odds = Content.FindViewById<OddsTextView>(Resource.Id.AwayOdds);
            _ImgAway1x2OddsLock = Content.FindViewById<ImageView>(Resource.Id.ImgAwayOddsLock);
            _ImgAway1x2OddsState = Content.FindViewById<ImageView>(Resource.Id.ImgAwayOddsState);
            // The icons start hidden so that nothing shows before bindings apply. The lock icons
            // are later driven by bindings, while the arrows change only through UpdateOddsState.
            _ImgAway1x2OddsState.Visibility = ViewStates.Invisible;
            _ImgDraw1x2OddsState.Visibility = ViewStates.Invisible;
            _ImgHome1x2OddsState.Visibility = ViewStates.Invisible;

            _ImgAway1x2OddsLock.Visibility = ViewStates.Invisible;
            _ImgDraw1x2OddsLock.Visibility = ViewStates.Invisible;
            _ImgHome1x2OddsLock.Visibility = ViewStates.Invisible;

            // Bindings gathered in this set take effect together only when Apply is called at the
            // end.
            var set = this.CreateBindingSet<Odds1x2ListItemView, Odds1x2ViewModel>();

            //Home
            set.Bind(_Home1x2Odds).To(vm => vm.HomeOdds);
            // All three odds texts bind Clicked to the same ClickOddsCommand.
            set.Bind(_Home1x2Odds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_Home1x2Odds).For(x => x.Visibility).To(vm => vm.HomeOdds).WithConversion("OddsToVisibility");
            // The lock icon reads the same HomeOdds through the reverse converter, so the lock's
            // visibility and the text's visibility come from one value and change together.
            set.Bind(_ImgHome1x2OddsLock).For(x => x.Visibility).To(vm => vm.HomeOdds).WithConversion("OddsToVisibilityReverse");

            // Bind() with no target binds this view itself, so HomeOddsState arrives through the
            // Home1x2OddsState setter.
            set.Bind().For(x => x.Home1x2OddsState).To(vm => vm.HomeOddsState);
            
            //Draw
            set.Bind(_Draw1x2Odds).To(vm => vm.DrawOdds);
            set.Bind(_Draw1x2Odds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);            
            set.Bind(_Draw1x2Odds).For(x => x.Visibility).To(vm => vm.DrawOdds).WithConversion("OddsToVisibility");
            // The draw tip's visibility goes through OddsToBool, not through one of the visibility
            // converters.
            set.Bind(_Draw1x2OddsTip).For(x => x.Visibility).To(vm => vm.DrawOdds).WithConversion("OddsToBool");
            set.Bind(_ImgDraw1x2OddsLock).For(x => x.Visibility).To(vm => vm.DrawOdds).WithConversion("OddsToVisibilityReverse");

            set.Bind().For(x => x.Draw1x2OddsState).To(vm => vm.DrawOddsState);
            //Away
            set.Bind(_Away1x2Odds).To(vm => vm.AwayOdds);
            set.Bind(_Away1x2Odds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_Away1x2Odds).For(x => x.Visibility).To(vm => vm.AwayOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgAway1x2OddsLock).For(x => x.Visibility).To(vm => vm.AwayOdds).WithConversion("OddsToVisibilityReverse");

            set.Bind().For(x => x.Away1x2OddsState).To(vm => vm.AwayOddsState);
            // Apply must come after every Bind call in the constructor, because only the bindings
            // collected by then are applied.
            set.Apply();
        }
        
    }
}
