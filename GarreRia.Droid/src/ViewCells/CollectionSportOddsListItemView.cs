/*
 * A list row for a football event that binds the handicap and over/under parameters and their home
 * and away odds to a GenericFootBallEventViewModel. Each odds cell gets its text and also its
 * visibility from the same property, through the OddsToVisibility converter. Four OddsFloatState
 * properties act as binding targets on the row itself, and each setter stores the state and passes
 * it to UpdateOddsState with its text view. The constructor finds every view in Content before
 * declaring bindings, and Apply at the end activates them.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.Widget;
using GarreRia.Droid.Converters;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
namespace GarreRia.Droid.ViewCells
{
    public class CollectionSportOddsListItemView : BaseListItemView
    {
        private readonly CheckBox _CollectionCheckBox;
        private readonly TextView _HandicapParameter, _HomeHandicapOdds, _AwayHandicapOdds;
		private readonly TextView _OverUnderParameter, _HomeOverUnderOdds, _AwayOverUnderOdds;
        /// <summary>
        /// These fields hold the last state pushed in by binding; the matching properties below are
        /// what the binding set writes to.
        /// </summary>
        private OddsFloatState _HomeHandicapOddsState, _AwayHandicapOddsState, _HomeOverUnderOddsState, _AwayOverUnderOddsState;
		/// <summary>
		/// Setting the state repaints the home handicap odds view straight away, so the display
		/// follows each value the view model publishes.
		/// </summary>
		public OddsFloatState HomeHandicapOddsState
		{
			get { return _HomeHandicapOddsState; }
			set
			{
				_HomeHandicapOddsState = value;
				UpdateOddsState(_HomeHandicapOdds, _HomeHandicapOddsState);
			}
		}
		public OddsFloatState AwayHandicapOddsState
		{
			get { return _AwayHandicapOddsState; }
			set
			{
				_AwayHandicapOddsState = value;
				UpdateOddsState(_AwayHandicapOdds, _AwayHandicapOddsState);
			}
		}
		public OddsFloatState HomeOverUnderOddsState
		{
			get { return _HomeOverUnderOddsState; }
			set
			{
				_HomeOverUnderOddsState = value;
				UpdateOddsState(_HomeOverUnderOdds, _HomeOverUnderOddsState);
			}
		}
		public OddsFloatState AwayOverUnderOddsState
		{
			get { return _AwayOverUnderOddsState; }
			set
			{
				_AwayOverUnderOddsState = value;
				UpdateOddsState(_AwayOverUnderOdds, _AwayOverUnderOddsState);
			}
		}
        public CollectionSportOddsListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, 
                                               object dataContext, Android.Views.ViewGroup parent, int templateId) 
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
		{
            // The views are looked up before the binding set is built, because each Bind call uses
            // the reference held in these fields.
            this._HandicapParameter = Content.FindViewById<TextView>(Resource.Id.txvAsianHandicap);
            this._HomeHandicapOdds = Content.FindViewById<TextView>(Resource.Id.txvHomeAsianHandicap);
            this._AwayHandicapOdds = Content.FindViewById<TextView>(Resource.Id.txvAwayAsianHandicap);

            this._OverUnderParameter = Content.FindViewById<TextView>(Resource.Id.txvOverUnder);
			this._HomeOverUnderOdds = Content.FindViewById<TextView>(Resource.Id.txvHomeOverUnder);
            this._AwayOverUnderOdds = Content.FindViewById<TextView>(Resource.Id.txvAwayOverUnder);

			// The set is typed to GenericFootBallEventViewModel, while the click handler below
			// only requires a GenericEventViewModel.
			var bindingSet = this.CreateBindingSet<CollectionSportOddsListItemView, GenericFootBallEventViewModel>();
            bindingSet.Bind(this._HandicapParameter).To(vm => vm.HandicapParameter);
            bindingSet.Bind(this._HomeHandicapOdds).To(vm => vm.HomeHandicapOdds);
            // By MvvmCross naming, "OddsToVisibility" resolves to OddsToVisibilityValueConverter,
            // so a cell whose text is the marker string turns invisible.
            bindingSet.Bind(this._HomeHandicapOdds).For(x => x.Visibility).To(vm => vm.HomeHandicapOdds).WithConversion("OddsToVisibility");
            // Binds a property of the row itself rather than of a child view, which routes state
            // changes through the setter above.
            bindingSet.Bind(this).For(x => x.HomeHandicapOddsState).To(vm => vm.HomeHandicapOddsState);

            bindingSet.Bind(this._AwayHandicapOdds).To(vm => vm.AwayHandicapOdds);
            bindingSet.Bind(this._AwayHandicapOdds).For(x => x.Visibility).To(vm => vm.AwayHandicapOdds).WithConversion("OddsToVisibility");
            bindingSet.Bind(this).For(x => x.AwayHandicapOddsState).To(vm => vm.AwayHandicapOddsState);

            bindingSet.Bind(this._OverUnderParameter).To(vm => vm.OverUnderParameter);
            bindingSet.Bind(this._HomeOverUnderOdds).To(vm => vm.HomeOverUnderOdds);
			bindingSet.Bind(this._HomeOverUnderOdds).For(x => x.Visibility).To(vm => vm.HomeOverUnderOdds).WithConversion("OddsToVisibility");
			bindingSet.Bind(this).For(x => x.HomeOverUnderOddsState).To(vm => vm.HomeOverUnderOddsState);

            bindingSet.Bind(this._AwayOverUnderOdds).To(vm => vm.AwayOverUnderOdds);
			bindingSet.Bind(this._AwayOverUnderOdds).For(x => x.Visibility).To(vm => vm.AwayOverUnderOdds).WithConversion("OddsToVisibility");
            bindingSet.Bind(this).For(x => x.AwayOverUnderOddsState).To(vm => vm.AwayOverUnderOddsState);

            // Checked shows the favourite flag and, two-way, flips IsCollect on a tap; the click
            // then runs the row's ItemCollectCommand, which saves the follow.
            this._CollectionCheckBox = Content.FindViewById<CheckBox>(Resource.Id.chkCollect);
			bindingSet.Bind(this._CollectionCheckBox).For(x => x.Checked).To(vm => vm.IsCollect);
			this._CollectionCheckBox.Click += (sender, e) =>
			{
				// If the data context is not a GenericEventViewModel, or its command is null, the
				// tap only toggles the box.
				if (DataContext is GenericEventViewModel row)
					row.ItemCollectCommand?.Execute(row);
			};
			// The bindings declared above start working only once Apply runs, so this call must
			// stay last.
			bindingSet.Apply();
		}
	}
}
