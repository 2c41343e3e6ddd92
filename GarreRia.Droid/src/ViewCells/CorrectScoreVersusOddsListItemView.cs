/*
 * Builds one list row for a correct-score market with three columns (home, draw and away). Each
 * column has a score label, an odds view, a lock icon and a state icon. The constructor looks up
 * those child views in the inflated Content and hides the icons. It then binds every column to the
 * matching members of CorrectScoreVersusOddsViewModel through a single MvvmCross binding set.
 * Three state properties serve as binding targets: each setter stores the new value and passes the
 * column's odds view, state icon and value to UpdateOddsState.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using GarreRia.Droid.Controls;
using GarreRia.Models;
using GarreRia.Services;
using GarreRia.ViewModels;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.ViewCells
{
    public class CorrectScoreVersusOddsListItemView : BaseListItemView
    {
        #region Fields

        /// <summary>
        /// Views for the home column; the draw and away groups below have the same four views.
        /// </summary>
        readonly TextView _HomeParameter;
        readonly OddsTextView _HomeOdds;
        readonly ImageView _ImgHomeOddsLock;
        readonly ImageView _ImgHomeOddsState;

        readonly TextView _DrawParameter;
        readonly OddsTextView _DrawOdds;
        readonly ImageView _ImgDrawOddsLock;
        readonly ImageView _ImgDrawOddsState;

        readonly TextView _AwayParameter;
        readonly OddsTextView _AwayOdds;
        readonly ImageView _ImgAwayOddsLock;
        readonly ImageView _ImgAwayOddsState;

        /// <summary>
        /// Last state pushed in by the binding for each column, kept so the property getters can
        /// return it.
        /// </summary>
        OddsFloatState _HomeOddsState;
        OddsFloatState _DrawOddsState;
        OddsFloatState _AwayOddsState;

        #endregion Fields



        #region Properties

        /// <summary>
        /// Binding target for vm.HomeOddsState; the setter has no equality check, so assigning the
        /// same value still calls UpdateOddsState again.
        /// </summary>
        public OddsFloatState HomeOddsState
        {
            get => _HomeOddsState;
            set
            {
                _HomeOddsState = value;
                UpdateOddsState(_HomeOdds, _ImgHomeOddsState, _HomeOddsState);
            }
        }
        /// <summary>
        /// Same pattern as HomeOddsState, for the draw column's odds view and state icon.
        /// </summary>
        public OddsFloatState DrawOddsState
        {
            get => _DrawOddsState;
            set
            {
                _DrawOddsState = value;
                UpdateOddsState(_DrawOdds, _ImgDrawOddsState, _DrawOddsState);
            }
        }
        /// <summary>
        /// Same pattern as HomeOddsState, for the away column's odds view and state icon.
        /// </summary>
        public OddsFloatState AwayOddsState
        {
            get => _AwayOddsState;
            set
            {
                _AwayOddsState = value;
                UpdateOddsState(_AwayOdds, _ImgAwayOddsState, _AwayOddsState);
            }
        }

        #endregion Properties



        #region Constructors
        public CorrectScoreVersusOddsListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            // Every lookup must come before the binding set below, because Bind targets these
            // fields and the state setters read them once Apply pushes values.
            _HomeParameter = Content.FindViewById<TextView>(Resource.Id.HomeParemeter);
            _HomeOdds = Content.FindViewById<OddsTextView>(Resource.Id.HomeOdds);
            _ImgHomeOddsLock = Content.FindViewById<ImageView>(Resource.Id.ImgHomeOddsLock);
            _ImgHomeOddsState = Content.FindViewById<ImageView>(Resource.Id.ImgHomeOddsState);

            _DrawParameter = Content.FindViewById<TextView>(Resource.Id.DrawParameter);
            _DrawOdds = Content.FindViewById<OddsTextView>(Resource.Id.DrawOdds);
            _ImgDrawOddsLock = Content.FindViewById<ImageView>(Resource.Id.ImgDrawOddsLock);
            _ImgDrawOddsState = Content.FindViewById<ImageView>(Resource.Id.ImgDrawOddsState);

            _AwayParameter = Content.FindViewById<TextView>(Resource.Id.AwayParameter);
            _AwayOdds = Content.FindViewById<OddsTextView>(Resource.Id.AwayOdds);
            _ImgAwayOddsLock = Content.FindViewById<ImageView>(Resource.Id.ImgAwayOddsLock);
            _ImgAwayOddsState = Content.FindViewById<ImageView>(Resource.Id.ImgAwayOddsState);

            // Both icons start invisible, so nothing shows before data arrives; the lock icon's
            // visibility is bound below, while the state icon is only handed to UpdateOddsState
            // through the state properties.
            _ImgHomeOddsLock.Visibility = ViewStates.Invisible;
            _ImgHomeOddsState.Visibility = ViewStates.Invisible;

            _ImgDrawOddsLock.Visibility = ViewStates.Invisible;
            _ImgDrawOddsState.Visibility = ViewStates.Invisible;

            _ImgAwayOddsLock.Visibility = ViewStates.Invisible;
            _ImgAwayOddsState.Visibility = ViewStates.Invisible;
            

            var set = this.CreateBindingSet<CorrectScoreVersusOddsListItemView, CorrectScoreVersusOddsViewModel>(); //绑定属性

            // The home odds value drives three targets: the odds text, the odds view's visibility
            // through OddsToVisibility, and the lock icon's visibility through
            // OddsToVisibilityReverse, so both visibilities follow the same value.
            set.Bind(_HomeParameter).To(vm => vm.HomeScore);
            set.Bind(_HomeOdds).To(vm => vm.HomeOdds);
            // All three columns bind Clicked to the same ClickOddsCommand.
            set.Bind(_HomeOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_HomeOdds).For(x => x.Visibility).To(vm => vm.HomeOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgHomeOddsLock).For(x => x.Visibility).To(vm => vm.HomeOdds).WithConversion("OddsToVisibilityReverse");
            // Binds to this view itself, so each change to vm.HomeOddsState runs through the
            // HomeOddsState setter above.
            set.Bind(this).For(x => x.HomeOddsState).To(vm => vm.HomeOddsState);

            set.Bind(_DrawParameter).To(vm => vm.DrawScore);
            set.Bind(_DrawOdds).To(vm => vm.DrawOdds);
            set.Bind(_DrawOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_DrawOdds).For(x => x.Visibility).To(vm => vm.DrawOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgDrawOddsLock).For(x => x.Visibility).To(vm => vm.DrawOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind(this).For(x => x.DrawOddsState).To(vm => vm.DrawOddsState);


            set.Bind(_AwayParameter).To(vm => vm.AwayScore);
            set.Bind(_AwayOdds).To(vm => vm.AwayOdds);
            set.Bind(_AwayOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_AwayOdds).For(x => x.Visibility).To(vm => vm.AwayOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgAwayOddsLock).For(x => x.Visibility).To(vm => vm.AwayOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind(this).For(x => x.AwayOddsState).To(vm => vm.AwayOddsState);

            // No binding takes effect until Apply; it runs last so every field is already assigned
            // when values are first pushed.
            set.Apply();
        }
        #endregion
    }
}
