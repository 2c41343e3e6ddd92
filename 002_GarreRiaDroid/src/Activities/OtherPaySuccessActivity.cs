using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarreRia.Droid.Dialogs;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform;
using SeldeDor.Droid;

namespace GarreRia.Droid.Activities
{
    [Android.App.ActivityAttribute(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class OtherPaySuccessActivity : BaseActivity<OtherPaySuccessViewModel>
    {
        private View _TakePhotoView;
        private Button _SaveQRCodeButton;
        private ImageView _QRCodeImageView;
        
        private const int REQUEST_CODE_REQUEST_PERMISSION = 1000;

        protected override int _ResourceId => Resource.Layout.activity_other_pay_success;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            _QRCodeImageView    = FindViewById<ImageView>(Resource.Id.qrcodeImageView);
            _TakePhotoView      = FindViewById<View>(Resource.Id.gotoBankButton);
            _SaveQRCodeButton   = FindViewById<Button>(Resource.Id.saveButtonView);


            var set = this.CreateBindingSet<OtherPaySuccessActivity, OtherPaySuccessViewModel>();
            set.Bind<BindableProgress>(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);
            set.Apply();


            // If the Base64 data cannot be decoded, the error is logged and the QR image stays
            // empty instead of closing the screen.
            try {
                byte[] decodedString = Android.Util.Base64.Decode(ViewModel.ImageBase64Data, (Android.Util.Base64Flags)0);
                _QRCodeImageView.SetImageBitmap(BitmapFactory.DecodeByteArray(decodedString, 0, decodedString.Length));
            }
            catch (Exception e)
            {
                Mvx.Trace("decodedString error:" + e.StackTrace);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            if (ViewModel.IsInitialized)
            {
                return;
            }

            // Guarded so the tutorial handler is subscribed only once per view model; without it
            // every return to the screen would add another handler and show extra dialogs.
            ViewModel.IsInitialized = true;
            ViewModel.ShowTutorialDialog +=  () =>
            {
                var dialog = new TopSpeedAlipayGuideDialog();
                dialog.Show(SupportFragmentManager.BeginTransaction(), nameof(TopSpeedAlipayGuideDialog));
            };
        }
        
        /// <summary>
        /// Whole seconds since the Unix epoch in UTC as text, with the fractional part rounded; at
        /// 1970-01-01 00:01:40 UTC it returns "100".
        /// </summary>
        public static String GetTimeStamp() {
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0,0)).TotalSeconds).ToString();
        }
    }
}
