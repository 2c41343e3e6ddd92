/*
 * Renders one parameter-versus-odds row with a home side and an away side. Each side has a
 * parameter label, a clickable odds view, a lock image and a float-state image. The constructor
 * finds the eight child views, hides the four images, and binds everything to a
 * ParameterVersusOddsViewModel. The two float states are bound to the view itself, so each change
 * in the view model passes through the property setters into UpdateOddsState.
 */
using Android.Content;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarreRia.Droid.Controls;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.WeakSubscription;

namespace GarreRia.Droid.ViewCells
{
    public class ParameterVersusOddsListItemView : BaseListItemView
    {
        private readonly TextView _HomeParameter;
        private readonly OddsTextView _HomeOdds;
        private readonly ImageView _ImgHomeOddsLock;
        private readonly ImageView _ImgHomeOddsState;

        private readonly TextView _AwayParameter;
        private readonly OddsTextView _AwayOdds;
        private readonly ImageView _ImgAwayOddsLock;
        private readonly ImageView _ImgAwayOddsState;

        /// <summary>
        /// The setter below calls UpdateOddsState on every assignment, even when the new value
        /// equals the stored one.
        /// </summary>
        private OddsFloatState _HomeOddsState;
        public OddsFloatState HomeOddsState
        {
            set
            {
                _HomeOddsState = value;
                UpdateOddsState(_HomeOdds, _ImgHomeOddsState, _HomeOddsState);
            }
            get { return _HomeOddsState; }
        }

        private OddsFloatState _AwayOddsState;
        public OddsFloatState AwayOddsState
        {
            set
            {
                _AwayOddsState = value;
                UpdateOddsState(_AwayOdds, _ImgAwayOddsState, _AwayOddsState);
            }
            get { return _AwayOddsState; }
        }

        #region Constructor
        public ParameterVersusOddsListItemView(
            Context context,
            IMvxLayoutInflaterHolder layoutInflaterHolder,
            object dataContext,
            ViewGroup parent,
            int templateId) : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            // The template must contain every one of these ids. FindViewById returns null for a
            // missing id, and the visibility assignments below would then throw.
            _HomeParameter = Content.FindViewById<TextView>(Resource.Id.tvHomeParameter);
            _HomeOdds = Content.FindViewById<OddsTextView>(Resource.Id.hoHomeOdds);
            _ImgHomeOddsLock = Content.FindViewById<ImageView>(Resource.Id.imgHomeOddsLock);
            _ImgHomeOddsState = Content.FindViewById<ImageView>(Resource.Id.imgHomeOddsState);

            _AwayParameter = Content.FindViewById<TextView>(Resource.Id.tvAwayParameter);
            _AwayOdds = Content.FindViewById<OddsTextView>(Resource.Id.hoAwayOdds);
            _ImgAwayOddsLock = Content.FindViewById<ImageView>(Resource.Id.imgAwayOddsLock);
            _ImgAwayOddsState = Content.FindViewById<ImageView>(Resource.Id.imgAwayOddsState);

            // Invisible, unlike Gone, keeps the images' layout space. The lock images are later
            // driven by bindings. In this file, the state images are reached only through
            // UpdateOddsState.
            _ImgHomeOddsLock.Visibility = ViewStates.Invisible;
            _ImgHomeOddsState.Visibility = ViewStates.Invisible;

            _ImgAwayOddsLock.Visibility = ViewStates.Invisible;
            _ImgAwayOddsState.Visibility = ViewStates.Invisible;

            var set = this.CreateBindingSet<ParameterVersusOddsListItemView, ParameterVersusOddsViewModel>();

            set.Bind(_HomeParameter).To(vm => vm.HomeParameter);

            set.Bind(_HomeOdds).To(vm => vm.HomeOdds);
            // The home and away odds views both fire the same ClickOddsCommand.
            set.Bind(_HomeOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            // HomeOdds feeds two converters, so the odds view and its lock image take their
            // visibility from the same value. The lock image uses the Reverse converter.
            set.Bind(_HomeOdds).For(x => x.Visibility).To(vm => vm.HomeOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgHomeOddsLock).For(x => x.Visibility).To(vm => vm.HomeOdds).WithConversion("OddsToVisibilityReverse");

            set.Bind(_AwayParameter).To(vm => vm.AwayParameter);

            set.Bind(_AwayOdds).To(vm => vm.AwayOdds);
            set.Bind(_AwayOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_AwayOdds).For(x => x.Visibility).To(vm => vm.AwayOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgAwayOddsLock).For(x => x.Visibility).To(vm => vm.AwayOdds).WithConversion("OddsToVisibilityReverse");

            // Bind() with no target binds this view itself rather than a child control, so
            // view-model changes run the AwayOddsState and HomeOddsState setters.
            set.Bind().For(x => x.AwayOddsState).To(vm => vm.AwayOddsState);
            set.Bind().For(x => x.HomeOddsState).To(vm => vm.HomeOddsState);

            set.Apply();
        }
        #endregion
    }
}
