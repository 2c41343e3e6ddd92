/*
 * Shows a list row with home and away money-line odds, binding each side to a
 * MoneyLineOddsViewModel. The constructor finds the row's text and image views in Content, hides
 * the state and lock images, and then links the odds values, the click command and the odds states
 * to them. When HomeOddsState or AwayOddsState changes, the binding sets the matching property
 * below, which passes the new state to UpdateOddsState for that side's text and state image.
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
using MvvmCross.Binding.Attributes;
using Mvx = MvvmCross.Platform.Mvx;
using MvvmCross.Platform.Platform;

namespace GarreRia.Droid.ViewCells
{
    public class MoneyLineOddsListItemView : BaseListItemView
    {
        private readonly OddsTextView _Home1x2Odds;
        private readonly ImageView _ImgHome1x2OddsLock;
        private readonly ImageView _ImgHome1x2OddsState;

        private readonly OddsTextView _Away1x2Odds;
        private readonly ImageView _ImgAway1x2OddsLock;
        private readonly ImageView _ImgAway1x2OddsState;

        /// <summary>
        /// Backing field for the home state; the setter stores it first so UpdateOddsState receives
        /// the value just assigned.
        /// </summary>
        private OddsFloatState _Home1x2OddsState;
        public OddsFloatState Home1x2OddsState
        {
            get { return _Home1x2OddsState; }
            set
            {
                _Home1x2OddsState = value;
                UpdateOddsState(_Home1x2Odds, _ImgHome1x2OddsState, _Home1x2OddsState);
            }
        }

        /// <summary>
        /// Same as the home side, but for the away text and state image; set through the binding to
        /// AwayOddsState.
        /// </summary>
        private OddsFloatState _Away1x2OddsState;
        public OddsFloatState Away1x2OddsState
        {
            get { return _Away1x2OddsState; }
            set
            {
                _Away1x2OddsState = value;
                UpdateOddsState(_Away1x2Odds, _ImgAway1x2OddsState, _Away1x2OddsState);
            }
        }


        public MoneyLineOddsListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            // The views are readonly fields, so they can only be looked up here, and they must
            // exist before the binding set below refers to them.
            _Home1x2Odds = Content.FindViewById<OddsTextView>(Resource.Id.tmpl_lst_moneyline_odds_home1x2_txt);
            _ImgHome1x2OddsLock = Content.FindViewById<ImageView>(Resource.Id.tmpl_lst_moneyline_odds_home1x2_img_lock);
            _ImgHome1x2OddsState = Content.FindViewById<ImageView>(Resource.Id.tmpl_lst_moneyline_odds_home1x2_img_state);

            _Away1x2Odds = Content.FindViewById<OddsTextView>(Resource.Id.tmpl_lst_moneyline_odds_away1x2_txt);
            _ImgAway1x2OddsLock = Content.FindViewById<ImageView>(Resource.Id.tmpl_lst_moneyline_odds_away1x2_img_lock);
            _ImgAway1x2OddsState = Content.FindViewById<ImageView>(Resource.Id.tmpl_lst_moneyline_odds_away1x2_img_state);

            // All four images start hidden; later bindings and state updates are what may show
            // them.
            _ImgAway1x2OddsState.Visibility = ViewStates.Invisible;
            _ImgHome1x2OddsState.Visibility = ViewStates.Invisible;
            _ImgAway1x2OddsLock.Visibility = ViewStates.Invisible;
            _ImgHome1x2OddsLock.Visibility = ViewStates.Invisible;

            var set = this.CreateBindingSet<MoneyLineOddsListItemView, MoneyLineOddsViewModel>();

            set.Bind(_Home1x2Odds).To(vm => vm.HomeOdds);
            // Both home and away odds raise the same ClickOddsCommand.
            set.Bind(_Home1x2Odds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_Home1x2Odds).For(x => x.Visibility).To(vm => vm.HomeOdds).WithConversion("OddsToVisibility");
            // The lock image is bound to the same HomeOdds value as the text, but through a second
            // converter.
            set.Bind(_ImgHome1x2OddsLock).For(x => x.Visibility).To(vm => vm.HomeOdds).WithConversion("OddsToVisibilityReverse");
            // Bind() with no argument targets this view itself, so HomeOddsState reaches the
            // Home1x2OddsState setter.
            set.Bind().For(x => x.Home1x2OddsState).To(vm => vm.HomeOddsState);

            set.Bind(_Away1x2Odds).To(vm => vm.AwayOdds);
            set.Bind(_Away1x2Odds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_Away1x2Odds).For(x => x.Visibility).To(vm => vm.AwayOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgAway1x2OddsLock).For(x => x.Visibility).To(vm => vm.AwayOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.Away1x2OddsState).To(vm => vm.AwayOddsState);


            // None of the bindings above take effect until Apply is called.
            set.Apply();
        }
    }
}
