/*
 * Binds one versus-odds row, with two side-by-side odds entries, to a
 * PropositionVersusOddsViewModel. On each side the odds text, its click and its visibility follow
 * the view model's odds value. A lock image's visibility follows the same value through a second
 * converter. The float state flows into a view property whose setter hands the odds text and state
 * image to UpdateOddsState.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using GarreRia.Droid.Controls;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using GarreRia.Models;

namespace GarreRia.Droid.ViewCells
{
    public class PropositionOddsVersusListItemView : BaseListItemView
    {
        readonly OddsTextView _FirstOdds;
        readonly ImageView _ImgFirstOddsLock;
        readonly ImageView _ImgFirstOddsState;
        private OddsFloatState _FirstOddsState;
        public OddsFloatState FirstOddsState
        {
            get { return _FirstOddsState; }
            // The field is stored before UpdateOddsState is called, so the getter already returns
            // the new state during that call.
            set
            {
                _FirstOddsState = value;
                UpdateOddsState(_FirstOdds, _ImgFirstOddsState, _FirstOddsState);
            }
        }

        readonly OddsTextView _SecondOdds;
        readonly ImageView _ImgSecondOddsLock;
        readonly ImageView _ImgSecondOddsState;
        private OddsFloatState _SecondOddsState;
        public OddsFloatState SecondOddsState
        {
            get { return _SecondOddsState; }
            // The setter mirrors the first side, handing the second text and state image to
            // UpdateOddsState.
            set
            {
                _SecondOddsState = value;
                UpdateOddsState(_SecondOdds, _ImgSecondOddsState, _SecondOddsState);
            }
        }

        public PropositionOddsVersusListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            _FirstOdds = Content.FindViewById<OddsTextView>(Resource.Id.TextOdds);
            _ImgFirstOddsLock = Content.FindViewById<ImageView>(Resource.Id.ImageOddsLock);
            _ImgFirstOddsState = Content.FindViewById<ImageView>(Resource.Id.ImgOddsState);
            _SecondOdds = Content.FindViewById<OddsTextView>(Resource.Id.TextSecondOdds);
            _ImgSecondOddsLock = Content.FindViewById<ImageView>(Resource.Id.ImageSecondOddsLock);
            _ImgSecondOddsState = Content.FindViewById<ImageView>(Resource.Id.ImgSecondOddsState);

            // All four images start invisible. Only the two lock images get a visibility binding
            // below, so the state images stay hidden here until other code changes them.
            _ImgFirstOddsLock.Visibility = _ImgFirstOddsState.Visibility = _ImgSecondOddsLock.Visibility =  _ImgSecondOddsState.Visibility = ViewStates.Invisible;
                
            var set = this.CreateBindingSet<PropositionOddsVersusListItemView, PropositionVersusOddsViewModel>();

            set.Bind(_FirstOdds).To(vm => vm.FirstOdds);
            set.Bind(_FirstOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            // The text view's visibility is driven by the odds value itself, through a converter,
            // rather than by a separate flag.
            set.Bind(_FirstOdds).For(x => x.Visibility).To(vm => vm.FirstOdds).WithConversion("OddsToVisibility");

            // The lock image reads the same FirstOdds value as the text, but through a different
            // converter.
            set.Bind(_ImgFirstOddsLock).For(x => x.Visibility).To(vm => vm.FirstOdds).WithConversion("OddsToVisibilityReverse");
            // Bind() with no target view binds to this row itself, so the view model's
            // FirstOddsState reaches the FirstOddsState setter.
            set.Bind().For(x => x.FirstOddsState).To(vm => vm.FirstOddsState);

            set.Bind(_SecondOdds).To(vm => vm.SecondOdds);
            // Both odds views invoke the same ClickOddsCommand.
            set.Bind(_SecondOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_SecondOdds).For(x => x.Visibility).To(vm => vm.SecondOdds).WithConversion("OddsToVisibility");

            set.Bind(_ImgSecondOddsLock).For(x => x.Visibility).To(vm => vm.SecondOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.SecondOddsState).To(vm => vm.SecondOddsState);
            // None of the bindings above take effect until Apply runs. Every FindViewById must
            // have found its view, or the earlier visibility assignment throws on a null field.
            set.Apply();
        }
    }
}
