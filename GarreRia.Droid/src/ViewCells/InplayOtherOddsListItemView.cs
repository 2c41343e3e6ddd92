/*
 * Android list cell that shows the odds of an in-play event's other markets: 1x2, handicap,
 * over/under and odd/even, each with a home and an away selection. The constructor finds each
 * selection's views in the inflated Content, hides every lock and state image, and then binds the
 * cell to an InplayOtherEventViewModel. Each odds value drives three things: the odds text, the
 * odds view's visibility and its lock image's visibility. Every odds view's click goes to one
 * shared ClickOddsCommand. The eight float-state values bind to properties on the cell itself,
 * whose setters pass the new state, the odds view and its state image to UpdateOddsState.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using GarreRia.Droid.Controls;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
namespace GarreRia.Droid.ViewCells
{
    /// <summary>
    /// The constructor does all of its work in a fixed order: view lookup, hiding the images,
    /// declaring the bindings, and then Apply. The cell keeps no other state beyond the float-state
    /// values held by its properties.
    /// </summary>
    public class InplayOtherOddsListItemView : BaseListItemView
    {

        /// <summary>
        /// There are eight selections of four views each: a parameter text, the odds text, a lock
        /// image and a state image. The fields are readonly, so they can be assigned only in the
        /// constructor, before the bindings that target them.
        /// </summary>
        readonly TextView _Home1x2Parameter;
        readonly OddsTextView _Home1x2Odds;
        readonly ImageView _ImgHome1x2OddsLock;
        readonly ImageView _ImgHome1x2OddsState;
        readonly TextView _Away1x2OddsParameter;
        readonly OddsTextView _Away1x2Odds;
        readonly ImageView _ImgAway1x2OddsLock;
        readonly ImageView _ImgAway1x2OddsState;
        readonly TextView _HomeHandicapParameter;
        readonly OddsTextView _HomeHandicapOdds;
        readonly ImageView _ImgHomeHandicapOddsLock;
        readonly ImageView _ImgHomeHandicapOddsState;
        readonly TextView _AwayHandicapParameter;
        readonly OddsTextView _AwayHandicapOdds;
        readonly ImageView _ImgAwayHandicapOddsLock;
        readonly ImageView _ImgAwayHandicapOddsState;
        readonly TextView _HomeOverUnderParameter;
        readonly OddsTextView _HomeOverUnderOdds;
        readonly ImageView _ImgHomeOverUnderOddsLock;
        readonly ImageView _ImgHomeOverUnderOddsState;
        readonly TextView _AwayOverUnderParameter;
        readonly OddsTextView _AwayOverUnderOdds;
        readonly ImageView _ImgAwayOverUnderOddsLock;
        readonly ImageView _ImgAwayOverUnderOddsState;
        readonly TextView _HomeOddEvenParameter;
        readonly OddsTextView _HomeOddEvenOdds;
        readonly ImageView _ImgHomeOddEvenOddsLock;
        readonly ImageView _ImgHomeOddEvenOddsState;
        readonly TextView _AwayOddEvenParameter;
        readonly OddsTextView _AwayOddEvenOdds;
        readonly ImageView _ImgAwayOddEvenOddsLock;
        readonly ImageView _ImgAwayOddEvenOddsState;

        /// <summary>
        /// Each backing field is written before UpdateOddsState runs, so the getter and the value
        /// passed to UpdateOddsState always agree.
        /// </summary>
        OddsFloatState _Home1x2OddsState;
        /// <summary>
        /// The setter has no equality check, so assigning the same state again still calls
        /// UpdateOddsState. The binding on the cell itself calls this setter whenever the view
        /// model's Home1x2OddsState changes.
        /// </summary>
        public OddsFloatState Home1x2OddsState { get => _Home1x2OddsState; set { _Home1x2OddsState = value; UpdateOddsState(_Home1x2Odds, _ImgHome1x2OddsState, _Home1x2OddsState); } }

        OddsFloatState _Away1x2OddsState;
        public OddsFloatState Away1x2OddsState { get => _Away1x2OddsState; set { _Away1x2OddsState = value; UpdateOddsState(_Away1x2Odds, _ImgAway1x2OddsState, _Away1x2OddsState); } }

        OddsFloatState _HomeHandicapOddsState;
        public OddsFloatState HomeHandicapOddsState { get => _HomeHandicapOddsState; set { _HomeHandicapOddsState = value; UpdateOddsState(_HomeHandicapOdds, _ImgHomeHandicapOddsState, _HomeHandicapOddsState); } }

        OddsFloatState _AwayHandicapOddsState;
        public OddsFloatState AwayHandicapOddsState { get => _AwayHandicapOddsState; set { _AwayHandicapOddsState = value; UpdateOddsState(_AwayHandicapOdds, _ImgAwayHandicapOddsState, _AwayHandicapOddsState); } }

        OddsFloatState _HomeOverUnderOddsState;
        public OddsFloatState HomeOverUnderOddsState { get => _HomeOverUnderOddsState; set { _HomeOverUnderOddsState = value; UpdateOddsState(_HomeOverUnderOdds, _ImgHomeOverUnderOddsState, _HomeOverUnderOddsState); } }

        OddsFloatState _AwayOverUnderOddsState;
        public OddsFloatState AwayOverUnderOddsState { get => _AwayOverUnderOddsState; set { _AwayOverUnderOddsState = value; UpdateOddsState(_AwayOverUnderOdds, _ImgAwayOverUnderOddsState, _AwayOverUnderOddsState); } }

        OddsFloatState _HomeOddEvenOddsState;
        public OddsFloatState HomeOddEvenOddsState { get => _HomeOddEvenOddsState; set { _HomeOddEvenOddsState = value; UpdateOddsState(_HomeOddEvenOdds, _ImgHomeOddEvenOddsState, _HomeOddEvenOddsState); } }

        OddsFloatState _AwayOddEvenOddsState;
        public OddsFloatState AwayOddEvenOddsState { get => _AwayOddEvenOddsState; set { _AwayOddEvenOddsState = value; UpdateOddsState(_AwayOddEvenOdds, _ImgAwayOddEvenOddsState, _AwayOddEvenOddsState); } }

        /// <summary>
        /// The base constructor is expected to inflate templateId into Content, because every
        /// lookup below reads from Content.
        /// </summary>
        public InplayOtherOddsListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            // FindViewById returns null when the id is missing from the layout. A missing image id
            // would then throw at its Visibility assignment below, and a missing odds id would
            // fail when its binding targets null.
            _Home1x2Parameter = Content.FindViewById<TextView>(Resource.Id.home_1x2_parameter);
            _Home1x2Odds = Content.FindViewById<OddsTextView>(Resource.Id.home_1x2_odds);
            _ImgHome1x2OddsLock = Content.FindViewById<ImageView>(Resource.Id.img_home_1x2_odds_lock);
            _ImgHome1x2OddsState = Content.FindViewById<ImageView>(Resource.Id.img_home_1x2_odds_state);

            _Away1x2OddsParameter = Content.FindViewById<TextView>(Resource.Id.away_1x2_parameter);
            _Away1x2Odds = Content.FindViewById<OddsTextView>(Resource.Id.away_1x2_odds);
            _ImgAway1x2OddsLock = Content.FindViewById<ImageView>(Resource.Id.img_away_1x2_odds_lock);
            _ImgAway1x2OddsState = Content.FindViewById<ImageView>(Resource.Id.img_away_1x2_odds_state);

            _HomeHandicapParameter = Content.FindViewById<TextView>(Resource.Id.home_handicap_parameter);
            _HomeHandicapOdds = Content.FindViewById<OddsTextView>(Resource.Id.home_handicap_odds);
            _ImgHomeHandicapOddsLock = Content.FindViewById<ImageView>(Resource.Id.img_home_handicap_odds_lock);
            _ImgHomeHandicapOddsState = Content.FindViewById<ImageView>(Resource.Id.img_home_handicap_odds_state);

            _AwayHandicapParameter = Content.FindViewById<TextView>(Resource.Id.away_handicap_parameter);
            _AwayHandicapOdds = Content.FindViewById<OddsTextView>(Resource.Id.away_handicap_odds);
            _ImgAwayHandicapOddsLock = Content.FindViewById<ImageView>(Resource.Id.img_away_handicap_odds_lock);
            _ImgAwayHandicapOddsState = Content.FindViewById<ImageView>(Resource.Id.img_away_handicap_odds_state);


            // The over/under group follows the same four-view pattern as the 1x2 and handicap
            // groups. Only the resource id prefix changes.
            _HomeOverUnderParameter = Content.FindViewById<TextView>(Resource.Id.home_over_under_parameter);
            _HomeOverUnderOdds = Content.FindViewById<OddsTextView>(Resource.Id.home_over_under_odds);
            _ImgHomeOverUnderOddsLock = Content.FindViewById<ImageView>(Resource.Id.img_home_over_under_odds_lock);
            _ImgHomeOverUnderOddsState = Content.FindViewById<ImageView>(Resource.Id.img_home_over_under_odds_state);


            _AwayOverUnderParameter = Content.FindViewById<TextView>(Resource.Id.away_over_under_parameter);
            _AwayOverUnderOdds = Content.FindViewById<OddsTextView>(Resource.Id.away_over_under_odds);
            _ImgAwayOverUnderOddsLock = Content.FindViewById<ImageView>(Resource.Id.img_away_over_under_odds_lock);
            _ImgAwayOverUnderOddsState = Content.FindViewById<ImageView>(Resource.Id.img_away_over_under_odds_state);


            _HomeOddEvenParameter = Content.FindViewById<TextView>(Resource.Id.home_odd_even_parameter);
            _HomeOddEvenOdds = Content.FindViewById<OddsTextView>(Resource.Id.home_odd_even_odds);
            _ImgHomeOddEvenOddsLock = Content.FindViewById<ImageView>(Resource.Id.img_home_odd_even_odds_lock);
            _ImgHomeOddEvenOddsState = Content.FindViewById<ImageView>(Resource.Id.img_home_odd_even_odds_state);


            _AwayOddEvenParameter = Content.FindViewById<TextView>(Resource.Id.away_odd_even_parameter);
            _AwayOddEvenOdds = Content.FindViewById<OddsTextView>(Resource.Id.away_odd_even_odds);
            _ImgAwayOddEvenOddsLock = Content.FindViewById<ImageView>(Resource.Id.img_away_odd_even_odds_lock);
            _ImgAwayOddEvenOddsState = Content.FindViewById<ImageView>(Resource.Id.img_away_odd_even_odds_state);


            // Invisible keeps the images' layout space, unlike Gone, so the odds row does not
            // shift when they later appear. The lock images stay hidden like this only until Apply
            // pushes the first odds values through their converters. The state images change only
            // through the UpdateOddsState calls in the state setters.
            _ImgAway1x2OddsState.Visibility = ViewStates.Invisible;
            _ImgHome1x2OddsState.Visibility = ViewStates.Invisible;
            _ImgAway1x2OddsLock.Visibility = ViewStates.Invisible;
            _ImgHome1x2OddsLock.Visibility = ViewStates.Invisible;
            _ImgHomeHandicapOddsState.Visibility = ViewStates.Invisible;
            _ImgAwayHandicapOddsState.Visibility = ViewStates.Invisible;
            _ImgHomeHandicapOddsLock.Visibility = ViewStates.Invisible;
            _ImgAwayHandicapOddsLock.Visibility = ViewStates.Invisible;
            _ImgHomeOverUnderOddsState.Visibility = ViewStates.Invisible;
            _ImgAwayOverUnderOddsState.Visibility = ViewStates.Invisible;
            _ImgHomeOverUnderOddsLock.Visibility = ViewStates.Invisible;
            _ImgAwayOverUnderOddsLock.Visibility = ViewStates.Invisible;
            _ImgHomeOddEvenOddsState.Visibility = ViewStates.Invisible;
            _ImgAwayOddEvenOddsState.Visibility = ViewStates.Invisible;
            _ImgHomeOddEvenOddsLock.Visibility = ViewStates.Invisible;
            _ImgAwayOddEvenOddsLock.Visibility = ViewStates.Invisible;



            // The set is typed to this cell and InplayOtherEventViewModel, so each lambda below is
            // checked against those two types. Nothing is bound until Apply runs at the end.
            var set = this.CreateBindingSet<InplayOtherOddsListItemView, InplayOtherEventViewModel>();
            // With no For, this binds the odds view's default target property to Home1x2Odds.
            set.Bind(_Home1x2Odds).To(vm => vm.Home1x2Odds);
            // All eight odds views bind Clicked to the same ClickOddsCommand, so the command
            // itself must handle clicks from any selection.
            set.Bind(_Home1x2Odds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            // This odds view and the lock image below read the same Home1x2Odds value, through the
            // converters named OddsToVisibility and OddsToVisibilityReverse. One odds change
            // therefore updates both views' visibility together.
            set.Bind(_Home1x2Odds).For(x => x.Visibility).To(vm => vm.Home1x2Odds).WithConversion("OddsToVisibility");
            set.Bind(_ImgHome1x2OddsLock).For(x => x.Visibility).To(vm => vm.Home1x2Odds).WithConversion("OddsToVisibilityReverse");
            // Bind() with no target binds to the cell itself, so view-model changes reach the
            // Home1x2OddsState property setter. That setter then calls UpdateOddsState.
            set.Bind().For(x => x.Home1x2OddsState).To(vm => vm.Home1x2OddsState);
            set.Bind(_Away1x2Odds).To(vm => vm.Away1x2Odds);
            set.Bind(_Away1x2Odds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_Away1x2Odds).For(x => x.Visibility).To(vm => vm.Away1x2Odds).WithConversion("OddsToVisibility");
            set.Bind(_ImgAway1x2OddsLock).For(x => x.Visibility).To(vm => vm.Away1x2Odds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.Away1x2OddsState).To(vm => vm.Away1x2OddsState);

            // The handicap selections also bind their parameter text, alongside the same four
            // bindings used for the 1x2 selections.
            set.Bind(_HomeHandicapParameter).To(vm => vm.HomeHandicapParameter);
            set.Bind(_HomeHandicapOdds).To(vm => vm.HomeHandicapOdds);
            set.Bind(_HomeHandicapOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_HomeHandicapOdds).For(x => x.Visibility).To(vm => vm.HomeHandicapOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgHomeHandicapOddsLock).For(x => x.Visibility).To(vm => vm.HomeHandicapOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.HomeHandicapOddsState).To(vm => vm.HomeHandicapOddsState);
            set.Bind(_AwayHandicapParameter).To(vm => vm.AwayHandicapParameter);
            set.Bind(_AwayHandicapOdds).To(vm => vm.AwayHandicapOdds);
            set.Bind(_AwayHandicapOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_AwayHandicapOdds).For(x => x.Visibility).To(vm => vm.AwayHandicapOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgAwayHandicapOddsLock).For(x => x.Visibility).To(vm => vm.AwayHandicapOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.AwayHandicapOddsState).To(vm => vm.AwayHandicapOddsState);

            // The home over/under selection binds its parameter text, like the handicap
            // selections.
            set.Bind(_HomeOverUnderParameter).To(vm => vm.HomeOverUnderParameter);
            set.Bind(_HomeOverUnderOdds).To(vm => vm.HomeOverUnderOdds);
            set.Bind(_HomeOverUnderOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_HomeOverUnderOdds).For(x => x.Visibility).To(vm => vm.HomeOverUnderOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgHomeOverUnderOddsLock).For(x => x.Visibility).To(vm => vm.HomeOverUnderOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.HomeOverUnderOddsState).To(vm => vm.HomeOverUnderOddsState);
            // The away over/under selection binds only the odds, click, visibility, lock and state
            // values.
            set.Bind(_AwayOverUnderOdds).To(vm => vm.AwayOverUnderOdds);
            set.Bind(_AwayOverUnderOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_AwayOverUnderOdds).For(x => x.Visibility).To(vm => vm.AwayOverUnderOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgAwayOverUnderOddsLock).For(x => x.Visibility).To(vm => vm.AwayOverUnderOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.AwayOverUnderOddsState).To(vm => vm.AwayOverUnderOddsState);

            // The odd/even selections use the same odds, click, visibility, lock and state
            // bindings as the other markets.
            set.Bind(_HomeOddEvenOdds).To(vm => vm.HomeOddEvenOdds);
            set.Bind(_HomeOddEvenOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_HomeOddEvenOdds).For(x => x.Visibility).To(vm => vm.HomeOddEvenOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgHomeOddEvenOddsLock).For(x => x.Visibility).To(vm => vm.HomeOddEvenOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.HomeOddEvenOddsState).To(vm => vm.HomeOddEvenOddsState);
            set.Bind(_AwayOddEvenOdds).To(vm => vm.AwayOddEvenOdds);
            set.Bind(_AwayOddEvenOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_AwayOddEvenOdds).For(x => x.Visibility).To(vm => vm.AwayOddEvenOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgAwayOddEvenOddsLock).For(x => x.Visibility).To(vm => vm.AwayOddEvenOdds).WithConversion("OddsToVisibilityReverse");
            // This is the last state binding. After Apply, every state change for the eight
            // selections reaches UpdateOddsState through the cell's property setters.
            set.Bind().For(x => x.AwayOddEvenOddsState).To(vm => vm.AwayOddEvenOddsState);

            // Apply activates every binding declared above and pushes the current view-model
            // values. Any binding added after this call would need its own Apply.
            set.Apply();
        }
    }
}
