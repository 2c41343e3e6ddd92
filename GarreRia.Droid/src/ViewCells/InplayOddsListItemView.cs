/*
 * Shows one in-play football event row with seven odds cells in three markets: 1x2 result,
 * handicap and over/under. The constructor finds each cell's views in the inflated Content, hides
 * every lock and state image, then builds one MvvmCross binding set against
 * InplayFootBallEventViewModel and applies it. Each odds value from the view model drives the
 * cell's text, the cell's visibility and its lock image's visibility, and every odds cell's
 * Clicked goes to the same ClickOddsCommand. State values are bound to this view's own properties,
 * whose setters pass the value, the odds text view and the state image to UpdateOddsState.
 */
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.BindingContext;
using Android.Runtime;
using Android.Content;
using GarreRia.ViewModels;
using GarreRia.Droid.Controls;
using Android.Widget;
using GarreRia.Models;
using Android.Views;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.ViewCells
{
    /// <summary>
    /// Each market side keeps the same group of views: an optional parameter label, an
    /// OddsTextView, a lock image and a state image. The field names and the layout ids differ, so
    /// the 1x2 fields read Resource.Id.TxtMatchResult... and ImgMatchResult....
    /// </summary>
    public class InplayOddsListItemView : BaseListItemView
    {

        #region Views

        /// <summary>
        /// All view fields are readonly and are assigned once in the constructor. They hold the
        /// views of the inflated template that Content exposes, for the life of this row view.
        /// </summary>
        private readonly TextView _Home1x2Parameter;
        private readonly OddsTextView _Home1x2Odds;
        private readonly ImageView _ImgHome1x2OddsLock;
        private readonly ImageView _ImgHome1x2OddsState;

        /// <summary>
        /// The draw cell has no parameter label. It has a tip TextView instead, whose visibility
        /// follows Draw1x2Odds.
        /// </summary>
        private readonly OddsTextView _Draw1x2Odds;
        private readonly TextView _Draw1x2OddsTip;
        private readonly ImageView _ImgDraw1x2OddsLock;
        private readonly ImageView _ImgDraw1x2OddsState;

        /// <summary>
        /// The away fields mirror the home ones. The state image is the one that UpdateOddsState
        /// receives for this side.
        /// </summary>
        private readonly TextView _Away1x2OddsParameter;
        private readonly OddsTextView _Away1x2Odds;
        private readonly ImageView _ImgAway1x2OddsLock;
        private readonly ImageView _ImgAway1x2OddsState;



        /// <summary>
        /// The handicap and over/under groups have the same four views per side as the home and
        /// away 1x2 groups.
        /// </summary>
        private readonly TextView _HomeHandicapParameter;
        private readonly OddsTextView _HomeHandicapOdds;
        private readonly ImageView _ImgHomeHandicapOddsLock;
        private readonly ImageView _ImgHomeHandicapOddsState;

        private readonly TextView _AwayHandicapParameter;
        private readonly OddsTextView _AwayHandicapOdds;
        private readonly ImageView _ImgAwayHandicapOddsLock;
        private readonly ImageView _ImgAwayHandicapOddsState;

        private readonly TextView _HomeOverUnderParameter;
        private readonly OddsTextView _HomeOverUnderOdds;
        private readonly ImageView _ImgHomeOverUnderOddsLock;
        private readonly ImageView _ImgHomeOverUnderOddsState;

        private readonly TextView _AwayOverUnderParameter;
        private readonly OddsTextView _AwayOverUnderOdds;
        private readonly ImageView _ImgAwayOverUnderOddsLock;
        private readonly ImageView _ImgAwayOverUnderOddsState;
        #endregion

        #region Models
        /// <summary>
        /// Backing field for the home 1x2 state. Only the setter below writes it, so it holds the
        /// last value the binding pushed.
        /// </summary>
        private OddsFloatState _Home1x2OddsState;
        /// <summary>
        /// This is a binding target: bindingSet.Bind(this).For(x =&gt; x.Home1x2OddsState) makes
        /// MvvmCross call this setter whenever the view model's Home1x2OddsState changes. The six
        /// other state properties below follow the same pattern, each for its own cell.
        /// </summary>
        public OddsFloatState Home1x2OddsState
        {
            get { return this._Home1x2OddsState; }
            set
            {
                this._Home1x2OddsState = value;
                // The value is stored before the call, so a getter read from inside
                // UpdateOddsState already sees the new state. The text view and image passed here
                // must come from the same cell as the property.
                UpdateOddsState(this._Home1x2Odds, this._ImgHome1x2OddsState, this._Home1x2OddsState);
            }
        }

        private OddsFloatState _Draw1x2OddsState;
        public OddsFloatState Draw1x2OddsState
        {
            get { return this._Draw1x2OddsState; }
            set
            {
                this._Draw1x2OddsState = value;
                UpdateOddsState(this._Draw1x2Odds, this._ImgDraw1x2OddsState, this._Draw1x2OddsState);
            }
        }

        private OddsFloatState _Away1x2OddsState;
        public OddsFloatState Away1x2OddsState
        {
            get { return this._Away1x2OddsState; }
            set
            {
                this._Away1x2OddsState = value;
                UpdateOddsState(this._Away1x2Odds, this._ImgAway1x2OddsState, this._Away1x2OddsState);
            }
        }

        private OddsFloatState _HomeHandicapOddsState;
        public OddsFloatState HomeHandicapOddsState
        {
            get { return this._HomeHandicapOddsState; }
            set
            {
                this._HomeHandicapOddsState = value;
                UpdateOddsState(this._HomeHandicapOdds, this._ImgHomeHandicapOddsState, this._HomeHandicapOddsState);
            }
        }

        private OddsFloatState _AwayHandicapOddsState;
        public OddsFloatState AwayHandicapOddsState
        {
            get { return this._AwayHandicapOddsState; }
            set
            {
                this._AwayHandicapOddsState = value;
                UpdateOddsState(this._AwayHandicapOdds, this._ImgAwayHandicapOddsState, this._AwayHandicapOddsState);
            }
        }

        private OddsFloatState _HomeOverUnderOddsState;
        public OddsFloatState HomeOverUnderOddsState
        {
            get { return this._HomeOverUnderOddsState; }
            set
            {
                this._HomeOverUnderOddsState = value;
                UpdateOddsState(this._HomeOverUnderOdds, this._ImgHomeOverUnderOddsState, this._HomeOverUnderOddsState);
            }
        }

        private OddsFloatState _AwayOverUnderOddsState;
        public OddsFloatState AwayOverUnderOddsState
        {
            get { return this._AwayOverUnderOddsState; }
            set
            {
                this._AwayOverUnderOddsState = value;
                UpdateOddsState(this._AwayOverUnderOdds, this._ImgAwayOverUnderOddsState, this._AwayOverUnderOddsState);
            }
        }
        #endregion


        /// <summary>
        /// templateId picks the layout inflated by the base constructor. That layout must contain
        /// every id looked up below. FindViewById returns null for a missing id, and then the
        /// Visibility lines further down throw.
        /// </summary>
        public InplayOddsListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            // All lookups go through this.Content, the view built by the base class. They must run
            // before any binding, because Bind captures the field values at the time it is called.
            this._Home1x2Parameter = this.Content.FindViewById<TextView>(Resource.Id.TxtMatchResultParameter);
            this._Home1x2Odds = this.Content.FindViewById<OddsTextView>(Resource.Id.TxtMatchResultHomeOdds);
            this._ImgHome1x2OddsLock = this.Content.FindViewById<ImageView>(Resource.Id.ImgMatchResultHomeOddsLock);
            this._ImgHome1x2OddsState = this.Content.FindViewById<ImageView>(Resource.Id.ImgMatchResultHomeOddsState);

            this._Draw1x2Odds = this.Content.FindViewById<OddsTextView>(Resource.Id.TxtMatchResultDrawOdds);
            this._Draw1x2OddsTip = this.Content.FindViewById<TextView>(Resource.Id.TxtMatchResultDrawOddsTip);
            this._ImgDraw1x2OddsLock = this.Content.FindViewById<ImageView>(Resource.Id.ImgMatchResultDrawOddsLock);
            this._ImgDraw1x2OddsState = this.Content.FindViewById<ImageView>(Resource.Id.ImgMatchResultDrawOddsState);

            this._Away1x2OddsParameter = this.Content.FindViewById<TextView>(Resource.Id.TxtMatchResultAwayParameter);
            this._Away1x2Odds = this.Content.FindViewById<OddsTextView>(Resource.Id.TxtMatchResultAwayOdds);
            this._ImgAway1x2OddsLock = this.Content.FindViewById<ImageView>(Resource.Id.ImgMatchResultAwayOddsLock);
            this._ImgAway1x2OddsState = this.Content.FindViewById<ImageView>(Resource.Id.ImgMatchResultAwayOddsState);


            this._HomeHandicapParameter = this.Content.FindViewById<TextView>(Resource.Id.TxtAsianHandicapHomeParameter);
            this._HomeHandicapOdds = this.Content.FindViewById<OddsTextView>(Resource.Id.TxtAsianHandicapHomeOdds);
            this._ImgHomeHandicapOddsLock = this.Content.FindViewById<ImageView>(Resource.Id.ImgAsianHandicapHomeOddsLock);
            this._ImgHomeHandicapOddsState = this.Content.FindViewById<ImageView>(Resource.Id.ImgAsianHandicapHomeOddsState);

            this._AwayHandicapParameter = this.Content.FindViewById<TextView>(Resource.Id.TxtAsianHandicapAwayParameter);
            this._AwayHandicapOdds = this.Content.FindViewById<OddsTextView>(Resource.Id.TxtAsianHandicapAwayOdds);
            this._ImgAwayHandicapOddsLock = this.Content.FindViewById<ImageView>(Resource.Id.ImgAsianHandicapAwayOddsLock);
            this._ImgAwayHandicapOddsState = this.Content.FindViewById<ImageView>(Resource.Id.ImgAsianHandicapAwayOddsState);


            this._HomeOverUnderParameter = this.Content.FindViewById<TextView>(Resource.Id.TxtOverUnderHomeParameter);
            this._HomeOverUnderOdds = this.Content.FindViewById<OddsTextView>(Resource.Id.TxtOverUnderHomeOdds);
            this._ImgHomeOverUnderOddsLock = this.Content.FindViewById<ImageView>(Resource.Id.ImgOverUnderHomeOddsLock);
            this._ImgHomeOverUnderOddsState = this.Content.FindViewById<ImageView>(Resource.Id.ImgOverUnderHomeOddsState);

            this._AwayOverUnderParameter = this.Content.FindViewById<TextView>(Resource.Id.TxtOverUnderAwayParameter);
            this._AwayOverUnderOdds = this.Content.FindViewById<OddsTextView>(Resource.Id.TxtOverUnderAwayOdds);
            this._ImgAwayOverUnderOddsLock = this.Content.FindViewById<ImageView>(Resource.Id.ImgOverUnderAwayOddsLock);
            this._ImgAwayOverUnderOddsState = this.Content.FindViewById<ImageView>(Resource.Id.ImgOverUnderAwayOddsState);

            // Every lock and state image starts Invisible, not Gone, so each one still keeps its
            // layout space. The lock images then get their real visibility from the bindings once
            // Apply runs. The state images stay as set here until the state setters call
            // UpdateOddsState.
            this._ImgAway1x2OddsState.Visibility = ViewStates.Invisible;
            this._ImgDraw1x2OddsState.Visibility = ViewStates.Invisible;
            this._ImgHome1x2OddsState.Visibility = ViewStates.Invisible;
            this._ImgAway1x2OddsLock.Visibility = ViewStates.Invisible;
            this._ImgDraw1x2OddsLock.Visibility = ViewStates.Invisible;
            this._ImgHome1x2OddsLock.Visibility = ViewStates.Invisible;

            this._ImgHomeHandicapOddsState.Visibility = ViewStates.Invisible;
            this._ImgAwayHandicapOddsState.Visibility = ViewStates.Invisible;
            this._ImgHomeHandicapOddsLock.Visibility = ViewStates.Invisible;
            this._ImgAwayHandicapOddsLock.Visibility = ViewStates.Invisible;

            this._ImgHomeOverUnderOddsState.Visibility = ViewStates.Invisible;
            this._ImgAwayOverUnderOddsState.Visibility = ViewStates.Invisible;
            this._ImgHomeOverUnderOddsLock.Visibility = ViewStates.Invisible;
            this._ImgAwayOverUnderOddsLock.Visibility = ViewStates.Invisible;


            //bind
            MvxFluentBindingDescriptionSet<InplayOddsListItemView, InplayFootBallEventViewModel> bindingSet = this.CreateBindingSet<InplayOddsListItemView, InplayFootBallEventViewModel>();

            //Home1x2
            bindingSet.Bind(this._Home1x2Odds).To(vm => vm.Home1x2Odds);
            // Clicked on each of the seven odds cells is bound to the one ClickOddsCommand.
            // Nothing in this binding tells the command which cell was tapped.
            bindingSet.Bind(this._Home1x2Odds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            // Visibility reads the same odds value as the text binding above, but through the
            // "OddsToVisibility" converter. A change to that odds value updates the text and the
            // visibility together.
            bindingSet.Bind(this._Home1x2Odds).For(x => x.Visibility).To(vm => vm.Home1x2Odds)
                .WithConversion("OddsToVisibility");

            // The lock image reads the same odds value through "OddsToVisibilityReverse". The
            // visibility of the odds cell and of its lock therefore come from a single source
            // value.
            bindingSet.Bind(this._ImgHome1x2OddsLock).For(x => x.Visibility).To(vm => vm.Home1x2Odds)
                .WithConversion("OddsToVisibilityReverse");
            // The target is this view, not a child view, so the state is routed through the
            // property setter above rather than set on an image directly.
            bindingSet.Bind(this).For(x => x.Home1x2OddsState).To(vm => vm.Home1x2OddsState);

            //Draw1x2
            bindingSet.Bind(this._Draw1x2Odds).To(vm => vm.Draw1x2Odds);
            bindingSet.Bind(this._Draw1x2Odds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            bindingSet.Bind(this._Draw1x2Odds).For(x => x.Visibility).To(vm => vm.Draw1x2Odds)
                .WithConversion("OddsToVisibility");

            // The tip's Visibility is bound through the "OddsToBool" converter, not the visibility
            // converters that the other cells use.
            bindingSet.Bind(this._Draw1x2OddsTip).For(x => x.Visibility).To(vm => vm.Draw1x2Odds)
                .WithConversion("OddsToBool");
            bindingSet.Bind(this._ImgDraw1x2OddsLock).For(x => x.Visibility).To(vm => vm.Draw1x2Odds)
                .WithConversion("OddsToVisibilityReverse");
            // The draw state goes through its property setter, the same way as for home.
            bindingSet.Bind(this).For(x => x.Draw1x2OddsState).To(vm => vm.Draw1x2OddsState);


            //Away1x2
            bindingSet.Bind(this._Away1x2Odds).To(vm => vm.Away1x2Odds);
            bindingSet.Bind(this._Away1x2Odds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            bindingSet.Bind(this._Away1x2Odds).For(x => x.Visibility).To(vm => vm.Away1x2Odds)
                .WithConversion("OddsToVisibility");

            bindingSet.Bind(this._ImgAway1x2OddsLock).For(x => x.Visibility).To(vm => vm.Away1x2Odds)
                .WithConversion("OddsToVisibilityReverse");
            bindingSet.Bind(this).For(x => x.Away1x2OddsState).To(vm => vm.Away1x2OddsState);


            //HomeHandicap
            bindingSet.Bind(this._HomeHandicapParameter).To(vm => vm.HomeHandicapParameter);
            // The handicap parameter text is bound on the line before this one. The odds text,
            // visibility, lock and state bindings follow the same pattern as the 1x2 cells.
            bindingSet.Bind(this._HomeHandicapOdds).To(vm => vm.HomeHandicapOdds);
            // This uses the same shared ClickOddsCommand as the 1x2 cells.
            bindingSet.Bind(this._HomeHandicapOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            // Visibility follows HomeHandicapOdds through "OddsToVisibility".
            bindingSet.Bind(this._HomeHandicapOdds).For(x => x.Visibility).To(vm => vm.HomeHandicapOdds)
                .WithConversion("OddsToVisibility");
            // The lock is driven by HomeHandicapOdds through the reverse converter.
            bindingSet.Bind(this._ImgHomeHandicapOddsLock).For(x => x.Visibility).To(vm => vm.HomeHandicapOdds)
                .WithConversion("OddsToVisibilityReverse");
            // Each change to HomeHandicapOddsState reaches UpdateOddsState through its setter,
            // with the handicap home text view and state image.
            bindingSet.Bind(this).For(x => x.HomeHandicapOddsState).To(vm => vm.HomeHandicapOddsState);

            //AwayHandicap
            bindingSet.Bind(this._AwayHandicapParameter).To(vm => vm.AwayHandicapParameter);
            // These are the away handicap bindings; the parameter text is bound on the line before
            // this one.
            bindingSet.Bind(this._AwayHandicapOdds).To(vm => vm.AwayHandicapOdds);
            // This is the same command target as every other odds cell.
            bindingSet.Bind(this._AwayHandicapOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            // Visibility follows AwayHandicapOdds through "OddsToVisibility".
            bindingSet.Bind(this._AwayHandicapOdds).For(x => x.Visibility).To(vm => vm.AwayHandicapOdds)
                .WithConversion("OddsToVisibility");
            // The lock is driven by AwayHandicapOdds through the reverse converter.
            bindingSet.Bind(this._ImgAwayHandicapOddsLock).For(x => x.Visibility).To(vm => vm.AwayHandicapOdds)
                .WithConversion("OddsToVisibilityReverse");
            // The state is routed through the AwayHandicapOddsState setter, which pairs it with
            // the away handicap views.
            bindingSet.Bind(this).For(x => x.AwayHandicapOddsState).To(vm => vm.AwayHandicapOddsState);

            //HomeOverUnder
            bindingSet.Bind(this._HomeOverUnderParameter).To(vm => vm.HomeOverUnderParameter);
            bindingSet.Bind(this._HomeOverUnderOdds).To(vm => vm.HomeOverUnderOdds);
            bindingSet.Bind(this._HomeOverUnderOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            bindingSet.Bind(this._HomeOverUnderOdds).For(x => x.Visibility).To(vm => vm.HomeOverUnderOdds)
                .WithConversion("OddsToVisibility");
            bindingSet.Bind(this._ImgHomeOverUnderOddsLock).For(x => x.Visibility).To(vm => vm.HomeOverUnderOdds)
                .WithConversion("OddsToVisibilityReverse");
            bindingSet.Bind(this).For(x => x.HomeOverUnderOddsState).To(vm => vm.HomeOverUnderOddsState);

            //AwayOverUnder
            bindingSet.Bind(this._AwayOverUnderOdds).To(vm => vm.AwayOverUnderOdds);
            // This is the shared click command for the away over/under cell; the odds text is
            // bound on the line before this one.
            bindingSet.Bind(this._AwayOverUnderOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            // Visibility follows AwayOverUnderOdds through "OddsToVisibility".
            bindingSet.Bind(this._AwayOverUnderOdds).For(x => x.Visibility).To(vm => vm.AwayOverUnderOdds)
                .WithConversion("OddsToVisibility");
            // The lock is driven by AwayOverUnderOdds through the reverse converter.
            bindingSet.Bind(this._ImgAwayOverUnderOddsLock).For(x => x.Visibility).To(vm => vm.AwayOverUnderOdds)
                .WithConversion("OddsToVisibilityReverse");
            // The state is routed through the AwayOverUnderOddsState setter. This is the last of
            // the seven state bindings.
            bindingSet.Bind(this).For(x => x.AwayOverUnderOddsState).To(vm => vm.AwayOverUnderOddsState);

            // Apply activates every binding described above at once. Until it runs, no view model
            // value reaches the views and the setters stay unused, so any binding added later must
            // be described before this call.
            bindingSet.Apply();
        }
    }
}
