/*
 * A full-screen portrait screen for setting a gesture. After base setup it finds the gesture
 * unlock view group and binds its Verification property to the view model's Verification through
 * an MvvmCross binding set.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using GarreRia.Droid.Controls;
using MvvmCross.Binding.BindingContext;
using GarreRia.ViewModels;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme.Fullscreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class GestureSetActivity : BaseActivity<GestureSetViewModel>
    {
        GestureUnLockViewGroup _GestureUnLockView;

        protected override int _ResourceId => Resource.Layout.activity_gestureset;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _GestureUnLockView = FindViewById<GestureUnLockViewGroup>(Resource.Id.gestureUnlockLayout);
            var set = this.CreateBindingSet<GestureSetActivity, GestureSetViewModel>();
            set.Bind(_GestureUnLockView)
                .For(x => x.Verification).To(vm => vm.Verification);
            // Bindings declared on the set take effect only once Apply is called.
            set.Apply();
        }
    }
}
