/*
 * Shows one list row of total-goal odds split into four columns (0-1, 2-3, 4-6 and 7 and up), each
 * made of an odds text view, a lock image and a state image. The constructor looks up all twelve
 * child views, hides every image, then binds each column to its own TotalGoalOddsViewModel
 * properties. Each column's odds value drives both the text view's and the lock image's
 * visibility. Each column's float state flows from the view model into a property on this view,
 * whose setter hands it to UpdateOddsState together with that column's views.
 */
using Android.Content;
using Android.Widget;
using GarreRia.Droid.Controls;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Core;

namespace GarreRia.Droid.ViewCells
{
    public class TotalGoalOddsListItemView : BaseListItemView
    {
        private readonly OddsTextView _Odds_0_1;

        private readonly ImageView _ImgOdds_0_1_Lock;

        private readonly ImageView _ImgOdds_0_1_State;

        /// <summary>
        /// Holds the last state pushed in by binding; it keeps the enum's default value until the
        /// binding first sets it.
        /// </summary>
        private OddsFloatState _Odds_0_1_State;

        private readonly OddsTextView _Odds_2_3;

        private readonly ImageView _ImgOdds_2_3_Lock;

        private readonly ImageView _ImgOdds_2_3_State;

        private OddsFloatState _Odds_2_3_State;

        private readonly OddsTextView _Odds_4_6;

        private readonly ImageView _ImgOdds_4_6_Lock;

        private readonly ImageView _ImgOdds_4_6_State;

        private OddsFloatState _Odds_4_6_State;

        private readonly OddsTextView _Odds_7_Up;

        private readonly ImageView _ImgOdds_7_Up_Lock;

        private readonly ImageView _ImgOdds_7_Up_State;

        private OddsFloatState _Odds_7_Up_State;

        /// <summary>
        /// The setter stores the value before calling UpdateOddsState, so the getter already
        /// returns the new state during that call. No equality check is made, so every assignment,
        /// even a repeated one, runs the update again. The other three state properties follow the
        /// same pattern for their own column.
        /// </summary>
        public OddsFloatState Odds_0_1_State
        {
            get => _Odds_0_1_State;
            set
            {
                _Odds_0_1_State = value;
                UpdateOddsState(_Odds_0_1, _ImgOdds_0_1_State, _Odds_0_1_State);
            }
        }

        public OddsFloatState Odds_2_3_State
        {
            get => _Odds_2_3_State;
            set
            {
                _Odds_2_3_State = value;
                UpdateOddsState(_Odds_2_3, _ImgOdds_2_3_State, _Odds_2_3_State);
            }
        }

        public OddsFloatState Odds_4_6_State
        {
            get => _Odds_4_6_State;
            set
            {
                _Odds_4_6_State = value;
                UpdateOddsState(_Odds_4_6, _ImgOdds_4_6_State, _Odds_4_6_State);
            }
        }

        public OddsFloatState Odds_7_Up_State
        {
            get => _Odds_7_Up_State;
            set
            {
                _Odds_7_Up_State = value;
                UpdateOddsState(_Odds_7_Up, _ImgOdds_7_Up_State, _Odds_7_Up_State);
            }
        }

        public TotalGoalOddsListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, Android.Views.ViewGroup parent, int templateId) : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            // These lookups must run before Apply, because applying the bindings can invoke the
            // state setters, which read these fields. A lookup that finds no matching id yields
            // null, and the Visibility assignments below would then throw.
            _Odds_0_1 = Content.FindViewById<OddsTextView>(2131296688);
            _ImgOdds_0_1_Lock = Content.FindViewById<ImageView>(2131296689);
            _ImgOdds_0_1_State = Content.FindViewById<ImageView>(2131296690);

            _Odds_2_3 = Content.FindViewById<OddsTextView>(2131296691);
            _ImgOdds_2_3_Lock = Content.FindViewById<ImageView>(2131296692);
            _ImgOdds_2_3_State = Content.FindViewById<ImageView>(2131296693);

            _Odds_4_6 = Content.FindViewById<OddsTextView>(2131296694);
            _ImgOdds_4_6_Lock = Content.FindViewById<ImageView>(2131296695);
            _ImgOdds_4_6_State = Content.FindViewById<ImageView>(2131296696);

            _Odds_7_Up = Content.FindViewById<OddsTextView>(2131296697);
            _ImgOdds_7_Up_Lock = Content.FindViewById<ImageView>(2131296698);
            _ImgOdds_7_Up_State = Content.FindViewById<ImageView>(2131296699);

            // Every image starts hidden so none shows before the bindings have supplied values.
            _ImgOdds_0_1_Lock.Visibility = Android.Views.ViewStates.Invisible;
            _ImgOdds_0_1_State.Visibility = Android.Views.ViewStates.Invisible;

            _ImgOdds_2_3_Lock.Visibility = Android.Views.ViewStates.Invisible;
            _ImgOdds_2_3_State.Visibility = Android.Views.ViewStates.Invisible;

            _ImgOdds_4_6_Lock.Visibility = Android.Views.ViewStates.Invisible;
            _ImgOdds_4_6_State.Visibility = Android.Views.ViewStates.Invisible;

            _ImgOdds_7_Up_Lock.Visibility = Android.Views.ViewStates.Invisible;
            _ImgOdds_7_Up_State.Visibility = Android.Views.ViewStates.Invisible;

            // The set is typed to this view and the view model, so every lambda below is checked
            // against both types at compile time.
            var set = this.CreateBindingSet<TotalGoalOddsListItemView, TotalGoalOddsViewModel>();

            set.Bind(_Odds_0_1).To(vm => vm.Odds_0_1);
            // All four columns bind Clicked to the same ClickOddsCommand.
            set.Bind(_Odds_0_1).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            // The same odds value drives two targets through differently named converters. The
            // text view uses OddsToVisibility and the lock image uses OddsToVisibilityReverse, so
            // one change to Odds_0_1 sets both visibilities together.
            set.Bind(_Odds_0_1).For(x => x.Visibility).To(vm => vm.Odds_0_1).WithConversion("OddsToVisibility");
            set.Bind(_ImgOdds_0_1_Lock).For(x => x.Visibility).To(vm => vm.Odds_0_1).WithConversion("OddsToVisibilityReverse");
            // Bind() without a target binds to this view itself, so a change to the view model's
            // Odds_0_1_State reaches the property setter above.
            set.Bind().For(x => x.Odds_0_1_State).To(vm => vm.Odds_0_1_State);

            set.Bind(_Odds_2_3).To(vm => vm.Odds_2_3);
            set.Bind(_Odds_2_3).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_Odds_2_3).For(x => x.Visibility).To(vm => vm.Odds_2_3).WithConversion("OddsToVisibility");
            set.Bind(_ImgOdds_2_3_Lock).For(x => x.Visibility).To(vm => vm.Odds_2_3).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.Odds_2_3_State).To(vm => vm.Odds_2_3_State);

            set.Bind(_Odds_4_6).To(vm => vm.Odds_4_6);
            set.Bind(_Odds_4_6).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_Odds_4_6).For(x => x.Visibility).To(vm => vm.Odds_4_6).WithConversion("OddsToVisibility");
            set.Bind(_ImgOdds_4_6_Lock).For(x => x.Visibility).To(vm => vm.Odds_4_6).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.Odds_4_6_State).To(vm => vm.Odds_4_6_State);

            set.Bind(_Odds_7_Up).To(vm => vm.Odds_7_Up);
            set.Bind(_Odds_7_Up).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_Odds_7_Up).For(x => x.Visibility).To(vm => vm.Odds_7_Up).WithConversion("OddsToVisibility");
            set.Bind(_ImgOdds_7_Up_Lock).For(x => x.Visibility).To(vm => vm.Odds_7_Up).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.Odds_7_Up_State).To(vm => vm.Odds_7_Up_State);

            // None of the bindings described above update any view until Apply runs.
            set.Apply();
        }
    }
}
