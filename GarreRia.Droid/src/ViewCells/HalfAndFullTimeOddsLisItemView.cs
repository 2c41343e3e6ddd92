/*
 * Shows one list row of nine odds cells, one for each pairing of Home, Draw and Away, and keeps
 * each cell in step with a HalfAndFullTimeOddsViewModel through MvvmCross bindings. The
 * constructor looks up three widgets per cell (an OddsTextView, a lock image and a state image),
 * hides all eighteen images, then builds one binding set and applies it. Odds values drive the
 * cell text, its click command and the visibility of both the text and the lock image. Each cell's
 * float state is bound to a property on this view, whose setter hands the text view, the state
 * image and the new value to UpdateOddsState.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using GarreRia.Droid.Controls;
using GarreRia.Models;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.ViewCells
{
    /// <summary>
    /// A row built on BaseListItemView, whose Content holds the inflated template that the
    /// constructor searches for the cell widgets.
    /// </summary>
    public class HalfAndFullTimeOddsLisItemView : BaseListItemView
    {
        /// <summary>
        /// Each cell uses a trio of fields: the odds text, a lock image driven only through its
        /// visibility binding, and a state image passed to UpdateOddsState. All are set once in the
        /// constructor and never replaced.
        /// </summary>
        readonly OddsTextView _HomeHomeOdds;
        readonly Android.Widget.ImageView _ImgHomeHomeOddsLock;
        readonly Android.Widget.ImageView _ImgHomeHomeOddsState;

        /// <summary>
        /// Second cell of the Home group, with the same trio layout as the first.
        /// </summary>
        readonly OddsTextView _HomeDrawOdds;
        readonly Android.Widget.ImageView _ImgHomeDrawOddsLock;
        readonly Android.Widget.ImageView _ImgHomeDrawOddsState;


        readonly OddsTextView _HomeAwayOdds;
        readonly Android.Widget.ImageView _ImgHomeAwayOddsLock;
        readonly Android.Widget.ImageView _ImgHomeAwayOddsState;


        /// <summary>
        /// Draw group cells, looked up and bound the same way as the Home ones.
        /// </summary>
        readonly OddsTextView _DrawHomeOdds;
        readonly Android.Widget.ImageView _ImgDrawHomeOddsLock;
        readonly Android.Widget.ImageView _ImgDrawHomeOddsState;

        readonly OddsTextView _DrawDrawOdds;
        readonly Android.Widget.ImageView _ImgDrawDrawOddsLock;
        readonly Android.Widget.ImageView _ImgDrawDrawOddsState;

        readonly OddsTextView _DrawAwayOdds;
        readonly Android.Widget.ImageView _ImgDrawAwayOddsLock;
        readonly Android.Widget.ImageView _ImgDrawAwayOddsState;



        /// <summary>
        /// Away group cells, the last three of the nine.
        /// </summary>
        readonly OddsTextView _AwayHomeOdds;
        readonly Android.Widget.ImageView _ImgAwayHomeOddsLock;
        readonly Android.Widget.ImageView _ImgAwayHomeOddsState;

        readonly OddsTextView _AwayDrawOdds;
        readonly Android.Widget.ImageView _ImgAwayDrawOddsLock;
        readonly Android.Widget.ImageView _ImgAwayDrawOddsState;

        readonly OddsTextView _AwayAwayOdds;
        readonly Android.Widget.ImageView _ImgAwayAwayOddsLock;
        readonly Android.Widget.ImageView _ImgAwayAwayOddsState;
        
       

      
        /// <summary>
        /// Written by the binding set.Bind().For(x =&gt; x.HomeHomeOddsState), which has no target
        /// widget, so MvvmCross sets it on this view. The setter stores the value first so the
        /// getter reports it, then passes the Home-Home text view and state image to
        /// UpdateOddsState. There is no equality check, so a repeated value still triggers the
        /// update.
        /// </summary>
        public OddsFloatState HomeHomeOddsState
        {
            get { return _HomeHomeOddsState; }
            set { _HomeHomeOddsState = value;
                UpdateOddsState(_HomeHomeOdds, _ImgHomeHomeOddsState, _HomeHomeOddsState);
            }
        }

        /// <summary>
        /// Holds the last value written by the binding; until the first write it is the enum's
        /// default value.
        /// </summary>
        OddsFloatState _HomeHomeOddsState;

        /// <summary>
        /// Same pattern as HomeHomeOddsState. The three arguments must all belong to the same cell,
        /// or one cell's state would be drawn on another cell's widgets.
        /// </summary>
        public OddsFloatState HomeDrawOddsState
        {
            get { return _HomeDrawOddsState; }
            set
            {
                _HomeDrawOddsState = value;
                UpdateOddsState(_HomeDrawOdds, _ImgHomeDrawOddsState, _HomeDrawOddsState);
            }
        }

        OddsFloatState _HomeDrawOddsState;

        public OddsFloatState HomeAwayOddsState
        {
            get { return _HomeAwayOddsState; }
            set { _HomeAwayOddsState = value;
                UpdateOddsState(_HomeAwayOdds, _ImgHomeAwayOddsState, _HomeAwayOddsState);
            }
        }

        OddsFloatState _HomeAwayOddsState;

        /// <summary>
        /// First Draw group state; the setter refreshes only the Draw-Home text view and state
        /// image.
        /// </summary>
        public OddsFloatState DrawHomeOddsState
        {
            get { return _DrawHomeOddsState; }
            set { _DrawHomeOddsState = value;
                UpdateOddsState(_DrawHomeOdds, _ImgDrawHomeOddsState, _DrawHomeOddsState);
            }
        }


        OddsFloatState _DrawHomeOddsState;

        public OddsFloatState DrawDrawOddsState
        {
            get { return _DrawDrawOddsState; }
            set { _DrawDrawOddsState = value;
                UpdateOddsState(_DrawDrawOdds, _ImgDrawDrawOddsState, _DrawDrawOddsState);
            }
        }


        OddsFloatState _DrawDrawOddsState;

        public OddsFloatState DrawAwayOddsState
        {
            get { return _DrawAwayOddsState; }
            set { _DrawAwayOddsState = value;
                UpdateOddsState(_DrawAwayOdds, _ImgDrawAwayOddsState, _DrawAwayOddsState);
            }
        }


        OddsFloatState _DrawAwayOddsState;



        /// <summary>
        /// First Away group state; the setter refreshes only the Away-Home text view and state
        /// image.
        /// </summary>
        public OddsFloatState AwayHomeOddsState
        {
            get { return _AwayHomeOddsState; }
            set { _AwayHomeOddsState = value;
                UpdateOddsState(_AwayHomeOdds, _ImgAwayHomeOddsState, _AwayHomeOddsState);
            }
        }

        OddsFloatState _AwayHomeOddsState;

        public OddsFloatState AwayDrawOddsState
        {
            get { return _AwayDrawOddsState; }
            set { _AwayDrawOddsState = value;
                UpdateOddsState(_AwayDrawOdds, _ImgAwayDrawOddsState, _AwayDrawOddsState);
            }
        }


        OddsFloatState _AwayDrawOddsState;

        public OddsFloatState AwayAwayOddsState
        {
            get { return _AwayAwayOddsState; }
            set { _AwayAwayOddsState = value;
                UpdateOddsState(_AwayAwayOdds, _ImgAwayAwayOddsState, _AwayAwayOddsState);
            }
        }

        OddsFloatState _AwayAwayOddsState;

        /// <summary>
        /// All arguments go straight to BaseListItemView. By the time the body runs, Content must
        /// already hold the template, because every lookup below reads from it.
        /// </summary>
        public HalfAndFullTimeOddsLisItemView(
            Context context,
            IMvxLayoutInflaterHolder layoutInflaterHolder,
            object dataContext,
            ViewGroup parent,
            int templateId)
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {

            // Each lookup needs the matching id in the template. A missing id yields null here,
            // and the first Visibility write below then throws a NullReferenceException.
            _HomeHomeOdds = Content.FindViewById<OddsTextView>(Resource.Id.tv_HomeHomeOdds);
            _ImgHomeHomeOddsLock = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_HomeHomeOddsLock);
            _ImgHomeHomeOddsState = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_HomeHomeOddsState);


            _HomeDrawOdds = Content.FindViewById<OddsTextView>(Resource.Id.tv_HomeDrawOdds);
            _ImgHomeDrawOddsLock = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_HomeDrawOddsLock);
            _ImgHomeDrawOddsState = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_HomeDrawOddsState);


            _HomeAwayOdds = Content.FindViewById<OddsTextView>(Resource.Id.tv_HomeAwayOdds);
            _ImgHomeAwayOddsLock = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_HomeAwayOddsLock);
            _ImgHomeAwayOddsState = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_HomeAwayOddsState);

            _DrawHomeOdds = Content.FindViewById<OddsTextView>(Resource.Id.tv_DrawHomeOdds);
            _ImgDrawHomeOddsLock = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_DrawHomeOddsLock);
            _ImgDrawHomeOddsState = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_DrawHomeOddsState);


            _DrawDrawOdds = Content.FindViewById<OddsTextView>(Resource.Id.tv_DrawDrawOdds);
            _ImgDrawDrawOddsLock = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_DrawDrawOddsLock);
            _ImgDrawDrawOddsState = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_DrawDrawOddsState);

            _DrawAwayOdds = Content.FindViewById<OddsTextView>(Resource.Id.tv_DrawAwayOdds);
            _ImgDrawAwayOddsLock = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_DrawAwayOddsLock);
            _ImgDrawAwayOddsState = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_DrawAwayOddsState);
   
            _AwayHomeOdds = Content.FindViewById<OddsTextView>(Resource.Id.tv_AwayHomeOdds);
            _ImgAwayHomeOddsLock = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_AwayHomeOddsLock);
            _ImgAwayHomeOddsState = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_AwayHomeOddsState);


            _AwayDrawOdds = Content.FindViewById<OddsTextView>(Resource.Id.tv_AwayDrawOdds);
            _ImgAwayDrawOddsLock = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_AwayDrawOddsLock);
            _ImgAwayDrawOddsState = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_AwayDrawOddsState);

            _AwayAwayOdds = Content.FindViewById<OddsTextView>(Resource.Id.tv_AwayAwayOdds);
            _ImgAwayAwayOddsLock = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_AwayAwayOddsLock);
            _ImgAwayAwayOddsState = Content.FindViewById<Android.Widget.ImageView>(Resource.Id.img_AwayAwayOddsState);


            // Images start Invisible rather than Gone, so they keep their layout space and the
            // odds text does not shift when one appears. State images get no visibility binding
            // here, so they stay hidden unless UpdateOddsState changes them. Lock images are
            // overwritten once the bindings apply.
            _ImgHomeHomeOddsLock.Visibility = ViewStates.Invisible;
            _ImgHomeHomeOddsState.Visibility = ViewStates.Invisible;
            _ImgHomeDrawOddsLock.Visibility = ViewStates.Invisible;
            _ImgHomeDrawOddsState.Visibility = ViewStates.Invisible;
            _ImgHomeAwayOddsLock.Visibility = ViewStates.Invisible;
            _ImgHomeAwayOddsState.Visibility = ViewStates.Invisible;
            _ImgDrawHomeOddsLock.Visibility = ViewStates.Invisible;
            _ImgDrawHomeOddsState.Visibility = ViewStates.Invisible;
            _ImgDrawDrawOddsLock.Visibility = ViewStates.Invisible;
            _ImgDrawDrawOddsState.Visibility = ViewStates.Invisible;
            _ImgDrawAwayOddsLock.Visibility = ViewStates.Invisible;
            _ImgDrawAwayOddsState.Visibility = ViewStates.Invisible;
            _ImgAwayHomeOddsLock.Visibility = ViewStates.Invisible;
            _ImgAwayHomeOddsState.Visibility = ViewStates.Invisible;
            _ImgAwayDrawOddsLock.Visibility = ViewStates.Invisible;
            _ImgAwayDrawOddsState.Visibility = ViewStates.Invisible;
            _ImgAwayAwayOddsLock.Visibility = ViewStates.Invisible;
            _ImgAwayAwayOddsState.Visibility = ViewStates.Invisible;


            // The set is typed on this view and HalfAndFullTimeOddsViewModel, so every lambda
            // below is checked at compile time against that view model's property names.
            var set = this.CreateBindingSet<HalfAndFullTimeOddsLisItemView, GarreRia.ViewModels.HalfAndFullTimeOddsViewModel>();

            // A Bind with no For targets the OddsTextView's default binding property, fed here by
            // HomeHomeOdds.
            set.Bind(_HomeHomeOdds).To(vm => vm.HomeHomeOdds);
            // All nine Clicked bindings point at the same ClickOddsCommand, and nothing in these
            // bindings tells the cells apart.
            set.Bind(_HomeHomeOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            // The text's visibility and the lock image's visibility both come from the same
            // HomeHomeOdds value, through two differently named converters. A single change to
            // that value therefore updates both widgets together. The converter names must match
            // converters known to the binding system, or the conversion will not happen.
            set.Bind(_HomeHomeOdds).For(x => x.Visibility).To(vm => vm.HomeHomeOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgHomeHomeOddsLock).For(x => x.Visibility).To(vm => vm.HomeHomeOdds).WithConversion("OddsToVisibilityReverse");
            // Bind() with no argument binds to this view itself, so the view model's
            // HomeHomeOddsState reaches the property setter above.
            set.Bind().For(x => x.HomeHomeOddsState).To(vm => vm.HomeHomeOddsState);

            // Home-Draw cell, bound with the same five bindings as Home-Home, each pointing at its
            // own view model properties.
            set.Bind(_HomeDrawOdds).To(vm => vm.HomeDrawOdds);
            set.Bind(_HomeDrawOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_HomeDrawOdds).For(x => x.Visibility).To(vm => vm.HomeDrawOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgHomeDrawOddsLock).For(x => x.Visibility).To(vm => vm.HomeDrawOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.HomeDrawOddsState).To(vm => vm.HomeDrawOddsState);

            // Home-Away cell; copying a block and leaving one old property name behind would show
            // another cell's odds here.
            set.Bind(_HomeAwayOdds).To(vm => vm.HomeAwayOdds);
            set.Bind(_HomeAwayOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_HomeAwayOdds).For(x => x.Visibility).To(vm => vm.HomeAwayOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgHomeAwayOddsLock).For(x => x.Visibility).To(vm => vm.HomeAwayOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.HomeAwayOddsState).To(vm => vm.HomeAwayOddsState);

            // Draw group bindings, repeating the same five-binding pattern for each of its three
            // cells.
            set.Bind(_DrawHomeOdds).To(vm => vm.DrawHomeOdds);
            set.Bind(_DrawHomeOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_DrawHomeOdds).For(x => x.Visibility).To(vm => vm.DrawHomeOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgDrawHomeOddsLock).For(x => x.Visibility).To(vm => vm.DrawHomeOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.DrawHomeOddsState).To(vm => vm.DrawHomeOddsState);

            set.Bind(_DrawDrawOdds).To(vm => vm.DrawDrawOdds);
            set.Bind(_DrawDrawOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_DrawDrawOdds).For(x => x.Visibility).To(vm => vm.DrawDrawOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgDrawDrawOddsLock).For(x => x.Visibility).To(vm => vm.DrawDrawOdds).WithConversion("OddsToVisibilityReverse");
            // The state binding routes DrawDrawOddsState into this view's DrawDrawOddsState
            // setter, the only path by which that cell's state image is updated.
            set.Bind().For(x => x.DrawDrawOddsState).To(vm => vm.DrawDrawOddsState);

            set.Bind(_DrawAwayOdds).To(vm => vm.DrawAwayOdds);
            set.Bind(_DrawAwayOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_DrawAwayOdds).For(x => x.Visibility).To(vm => vm.DrawAwayOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgDrawAwayOddsLock).For(x => x.Visibility).To(vm => vm.DrawAwayOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.DrawAwayOddsState).To(vm => vm.DrawAwayOddsState);


            // Away group bindings, again five per cell.
            set.Bind(_AwayHomeOdds).To(vm => vm.AwayHomeOdds);
            set.Bind(_AwayHomeOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_AwayHomeOdds).For(x => x.Visibility).To(vm => vm.AwayHomeOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgAwayHomeOddsLock).For(x => x.Visibility).To(vm => vm.AwayHomeOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.AwayHomeOddsState).To(vm => vm.AwayHomeOddsState);

            set.Bind(_AwayDrawOdds).To(vm => vm.AwayDrawOdds);
            set.Bind(_AwayDrawOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_AwayDrawOdds).For(x => x.Visibility).To(vm => vm.AwayDrawOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgAwayDrawOddsLock).For(x => x.Visibility).To(vm => vm.AwayDrawOdds).WithConversion("OddsToVisibilityReverse");
            set.Bind().For(x => x.AwayDrawOddsState).To(vm => vm.AwayDrawOddsState);

            set.Bind(_AwayAwayOdds).To(vm => vm.AwayAwayOdds);
            set.Bind(_AwayAwayOdds).For(x => x.Clicked).To(vm => vm.ClickOddsCommand);
            set.Bind(_AwayAwayOdds).For(x => x.Visibility).To(vm => vm.AwayAwayOdds).WithConversion("OddsToVisibility");
            set.Bind(_ImgAwayAwayOddsLock).For(x => x.Visibility).To(vm => vm.AwayAwayOdds).WithConversion("OddsToVisibilityReverse");
            // The last state binding; all nine cells are declared before Apply below.
            set.Bind().For(x => x.AwayAwayOddsState).To(vm => vm.AwayAwayOddsState);
            // Apply activates every binding declared above; without it none of them take effect.
            // Bindings added to the set after this call would not be applied by it.
            set.Apply();

        }


    }
}
