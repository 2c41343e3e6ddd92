/*
 * Shows one event row of handicap and over/under odds in a list, binding six TextViews from the
 * inflated layout to a GenericFootBallEventViewModel through MvvmCross. Each odds value sets both
 * the text of its TextView and, through the OddsToVisibility converter, whether that view is
 * visible. Four state properties on the row itself receive the home and away odds states from the
 * view model. Each of their setters stores the value and passes it, with its odds TextView, to
 * UpdateOddsState. The views must be looked up before the binding set is applied, because applying
 * it can already run those setters.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using GarreRia.Models;
using GarreRia.ViewModels;

namespace GarreRia.Droid.ViewCells
{
    public class GenericSportOddsListItemView : BaseListItemView
    {
        /// <summary>
        /// Looked up once from Content in the constructor. The two parameter views only get text,
        /// while the four odds views also get visibility and state updates.
        /// </summary>
        readonly TextView _HandicapParameter;
        readonly TextView _HomeHandicapOdds;
        readonly TextView _AwayHandicapOdds;
        readonly TextView _OverUnderParameter;
        readonly TextView _HomeOverUnderOdds;
        readonly TextView _AwayOverUnderOdds;

        /// <summary>
        /// Backing field for the bound home handicap state. The setter below is the only path that
        /// also refreshes the odds view.
        /// </summary>
        OddsFloatState _HomeHandicapOddsState;
        public OddsFloatState HomeHandicapOddsState
        {
            get => _HomeHandicapOddsState;
            set
            {
                _HomeHandicapOddsState = value;
                // Runs on every set, even when the value equals the current one, so the view is
                // refreshed whenever the binding pushes a state.
                UpdateOddsState
                    (
                    _HomeHandicapOdds,
                    _HomeHandicapOddsState
                    );
            }
        }

        OddsFloatState _AwayHandicapOddsState;
        public OddsFloatState AwayHandicapOddsState
        {
            get => _AwayHandicapOddsState;
            set
            {
                _AwayHandicapOddsState = value;
                UpdateOddsState
                    (
                    _AwayHandicapOdds,
                    _AwayHandicapOddsState
                    );
            }
        }

        OddsFloatState _HomeOverUnderOddsState;
        public OddsFloatState HomeOverUnderOddsState
        {
            get => _HomeOverUnderOddsState;
            set
            {
                _HomeOverUnderOddsState = value;
                UpdateOddsState
                    (
                    _HomeOverUnderOdds,
                    _HomeOverUnderOddsState
                    );
            }
        }

        OddsFloatState _AwayOverUnderOddsState;
        public OddsFloatState AwayOverUnderOddsState
        {
            get => _AwayOverUnderOddsState;
            set
            {
                _AwayOverUnderOddsState = value;
                UpdateOddsState
                    (
                    _AwayOverUnderOdds,
                    _AwayOverUnderOddsState
                    );
            }
        }

        public GenericSportOddsListItemView
            (Context context,
            IMvxLayoutInflaterHolder layoutInflaterHolder,
            object dataContext,
            ViewGroup parent,
            int templateId)
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            // These lookups come before the bindings below, since both the bindings and the state
            // setters use these fields.
            _HandicapParameter = Content.FindViewById<TextView>(Resource.Id.handicapParameter);
            _HomeHandicapOdds = Content.FindViewById<TextView>(Resource.Id.homeHandicapOdds);
            _AwayHandicapOdds = Content.FindViewById<TextView>(Resource.Id.awayHandicapOdds);
            _OverUnderParameter = Content.FindViewById<TextView>(Resource.Id.overUnderParameter);
            _HomeOverUnderOdds = Content.FindViewById<TextView>(Resource.Id.homeOverUnderOdds);
            _AwayOverUnderOdds = Content.FindViewById<TextView>(Resource.Id.awayOverUnderOdds);

            // The binding target is this row, and the source is the item's data context, typed as
            // GenericFootBallEventViewModel.
            var set = this.CreateBindingSet<GenericSportOddsListItemView, GenericFootBallEventViewModel>();
            set.Bind(_HandicapParameter).To(vm => vm.HandicapParameter);
            set.Bind(_HomeHandicapOdds).To(vm => vm.HomeHandicapOdds);
            // The same odds property is bound twice: once as text, and once through
            // OddsToVisibility to decide whether the view is shown.
            set.Bind(_HomeHandicapOdds).For(x => x.Visibility).To(vm => vm.HomeHandicapOdds).WithConversion("OddsToVisibility");
            // Bind() with no argument targets this row itself, so the view model's state arrives
            // through the property setter above.
            set.Bind().For(x => x.HomeHandicapOddsState).To(vm => vm.HomeHandicapOddsState);
            set.Bind(_AwayHandicapOdds).To(vm => vm.AwayHandicapOdds);
            set.Bind(_AwayHandicapOdds).For(x => x.Visibility).To(vm => vm.AwayHandicapOdds).WithConversion("OddsToVisibility");
            set.Bind().For(x => x.AwayHandicapOddsState).To(vm => vm.AwayHandicapOddsState);

            set.Bind(_OverUnderParameter).To(vm => vm.OverUnderParameter);
            set.Bind(_HomeOverUnderOdds).To(vm => vm.HomeOverUnderOdds);
            set.Bind(_HomeOverUnderOdds).For(x => x.Visibility).To(vm => vm.HomeOverUnderOdds).WithConversion("OddsToVisibility");
            set.Bind().For(x => x.HomeOverUnderOddsState).To(vm => vm.HomeOverUnderOddsState);
            set.Bind(_AwayOverUnderOdds).To(vm => vm.AwayOverUnderOdds);
            set.Bind(_AwayOverUnderOdds).For(x => x.Visibility).To(vm => vm.AwayOverUnderOdds).WithConversion("OddsToVisibility");
            set.Bind().For(x => x.AwayOverUnderOddsState).To(vm => vm.AwayOverUnderOddsState);
            // None of the bindings above take effect until Apply runs.
            set.Apply();
        }

    }
}
