/*
 * Shows one list row with home, draw and away odds cells, each made of an odds text view, a lock
 * image and a state image taken from the inflated template. The constructor looks up these views,
 * hides every lock and state image, then binds them to a ScoreTeamOddsViewModel through MvvmCross.
 * Each odds value drives both its text and, through converters, the visibility of the text and the
 * lock image. The three state properties are binding targets whose setters pass the new state,
 * with the matching text and image, to UpdateOddsState.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarreRia.Droid.Controls;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.ViewCells
{
	public class FirstOrLastScoreTeamOddsListItemView : BaseListItemView
	{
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
        /// Backing values for the state properties, kept so each getter returns the last state the
        /// binding pushed in.
        /// </summary>
        private OddsFloatState _Home1x2OddsState;
        private OddsFloatState _Draw1x2OddsState;
        private OddsFloatState _Away1x2OddsState;
        /// <summary>
        /// Set by the binding on HomeOddsState; the setter stores the value first, then hands
        /// UpdateOddsState the home text view and home state image, so each cell is updated with
        /// its own views.
        /// </summary>
        public OddsFloatState Home1x2OddsState
        {
            get { return _Home1x2OddsState; }
            set
            {
                _Home1x2OddsState = value;
                UpdateOddsState(_Home1x2Odds, _ImgHome1x2OddsState, _Home1x2OddsState);
            }
        }
        public OddsFloatState Draw1x2OddsState
        {
            get { return _Draw1x2OddsState; }
            set
            {
                _Draw1x2OddsState = value;
                UpdateOddsState(_Draw1x2Odds, _ImgDraw1x2OddsState, _Draw1x2OddsState);
            }
        }
        public OddsFloatState Away1x2OddsState
        {
            get { return _Away1x2OddsState; }
            set
            {
                _Away1x2OddsState = value;
                UpdateOddsState(_Away1x2Odds, _ImgAway1x2OddsState, _Away1x2OddsState);
            }
        }
		/// <summary>
		/// Every id looked up below must exist in the template; FindViewById returns null for a
		/// missing id, and the visibility writes further down would then throw.
		/// </summary>
		public FirstOrLastScoreTeamOddsListItemView(
			Context context,
			IMvxLayoutInflaterHolder layoutInflaterHolder,
			object dataContext,
			ViewGroup parent,
			int templateId)
			: base(context, layoutInflaterHolder, dataContext, parent, templateId)
		{
			_Home1x2Odds = Content.FindViewById<OddsTextView>(Resource.Id.txtSoccerHome1x2Odds);
			_ImgHome1x2OddsLock = Content.FindViewById<ImageView>(Resource.Id.imgSoccerHome1x2OddsLock);
			_ImgHome1x2OddsState = Content.FindViewById<ImageView>(Resource.Id.imgSoccerHome1x2OddsState);

			_Draw1x2Odds = Content.FindViewById<OddsTextView>(Resource.Id.txtSoccerDraw1x2Odds);
            _Draw1x2OddsTip = Content.FindViewById<TextView>(Resource.Id.txtSoccerDraw1x2OddsTip);
            _ImgDraw1x2OddsLock = Content.FindViewById<ImageView>(Resource.Id.imgSoccerDraw1x2OddsLock);
			_ImgDraw1x2OddsState = Content.FindViewById<ImageView>(Resource.Id.imgSoccerDraw1x2OddsState);

			_Away1x2Odds = Content.FindViewById<OddsTextView>(Resource.Id.txtSoccerAway1x2Odds);
            _ImgAway1x2OddsLock = Content.FindViewById<ImageView>(Resource.Id.imgSoccerAway1x2OddsLock);
			_ImgAway1x2OddsState = Content.FindViewById<ImageView>(Resource.Id.imgSoccerAway1x2OddsState);

			// The state images start hidden, and later only UpdateOddsState is handed them; the
			// lock images start hidden until the bindings set their visibility.
			_ImgAway1x2OddsState.Visibility = ViewStates.Invisible;
			_ImgDraw1x2OddsState.Visibility = ViewStates.Invisible;
			_ImgHome1x2OddsState.Visibility = ViewStates.Invisible;
            
            _ImgAway1x2OddsLock.Visibility = ViewStates.Invisible;
            _ImgDraw1x2OddsLock.Visibility = ViewStates.Invisible;
            _ImgHome1x2OddsLock.Visibility = ViewStates.Invisible;

			// Nothing below takes effect until Apply is called at the end.
			var set = this.CreateBindingSet<FirstOrLastScoreTeamOddsListItemView, ScoreTeamOddsViewModel>();

			set.Bind(_Home1x2Odds).To(vm => vm.HomeOdds);
			// All three cells invoke the same ClickOddsCommand, so the command cannot tell from
			// the binding alone which outcome was tapped.
			set.Bind(_Home1x2Odds).For(v => v.Clicked).To(vm => vm.ClickOddsCommand);
			set.Bind(_Home1x2Odds).For(v => v.Visibility).To(vm => vm.HomeOdds).WithConversion("OddsToVisibility");
			set.Bind(_ImgHome1x2OddsLock).For(v => v.Visibility).To(vm => vm.HomeOdds).WithConversion("OddsToVisibilityReverse");
			// Bind() with no target binds to this view, so MvvmCross writes HomeOddsState into the
			// Home1x2OddsState property and runs its setter.
			set.Bind().For(v => v.Home1x2OddsState).To(vm => vm.HomeOddsState);

			set.Bind(_Draw1x2Odds).To(vm => vm.DrawOdds);
			set.Bind(_Draw1x2Odds).For(v => v.Clicked).To(vm => vm.ClickOddsCommand);
			set.Bind(_Draw1x2Odds).For(v => v.Visibility).To(vm => vm.DrawOdds).WithConversion("OddsToVisibility");
            // Only the draw cell has a tip, and its visibility uses the OddsToBool converter
            // rather than the visibility converters used elsewhere.
            set.Bind(_Draw1x2OddsTip).For(v => v.Visibility).To(vm => vm.DrawOdds).WithConversion("OddsToBool");
            set.Bind(_ImgDraw1x2OddsLock).For(v => v.Visibility).To(vm => vm.DrawOdds).WithConversion("OddsToVisibilityReverse");
			set.Bind().For(v => v.Draw1x2OddsState).To(vm => vm.DrawOddsState);

			set.Bind(_Away1x2Odds).To(vm => vm.AwayOdds);
			set.Bind(_Away1x2Odds).For(v => v.Clicked).To(vm => vm.ClickOddsCommand);
			set.Bind(_Away1x2Odds).For(v => v.Visibility).To(vm => vm.AwayOdds).WithConversion("OddsToVisibility");
			set.Bind(_ImgAway1x2OddsLock).For(v => v.Visibility).To(vm => vm.AwayOdds).WithConversion("OddsToVisibilityReverse");
			set.Bind().For(v => v.Away1x2OddsState).To(vm => vm.AwayOddsState);

			// Applies every binding in the set.
			set.Apply();
		}
	}
}
