/*
 * Shows a QR code decoded from the view model's Base64 image data. The user can save it to the
 * photo album, with storage permission asked for when needed, or open Alipay's scanner. ShowQRCode
 * keeps the decoded bitmap in a field that SaveQRCode later writes out, so saving before any image
 * has decoded reports failure. On the first start, the view model's tutorial request is wired to a
 * guide dialog.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using GarreRia.Droid.Dialogs;
using GarreRia.Services;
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
        /// <summary>
        /// Set by ShowQRCode and read by SaveQRCode; it is null while no image has decoded.
        /// </summary>
        private Bitmap _QRCodeBitmap;
        
        /// <summary>
        /// Tags the storage permission request so that OnRequestPermissionsResult can recognise its
        /// answer.
        /// </summary>
        private const int REQUEST_CODE_REQUEST_PERMISSION = 1000;

        protected override int _ResourceId => Resource.Layout.activity_other_pay_success;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            _QRCodeImageView    = FindViewById<ImageView>(Resource.Id.qrcodeImageView);
            _TakePhotoView      = FindViewById<View>(Resource.Id.gotoBankButton);
            _SaveQRCodeButton   = FindViewById<Button>(Resource.Id.saveButtonView);

            // Saving into the photo album needs the storage permission, which is asked for first
            // when it has not been granted; OnRequestPermissionsResult then saves.
            _SaveQRCodeButton.Click += (sender, e) =>
            {
                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) == Permission.Granted)
                {
                    SaveQRCode();
                }
                else
                {
                    ActivityCompat.RequestPermissions(this, new[] { Android.Manifest.Permission.WriteExternalStorage }, REQUEST_CODE_REQUEST_PERMISSION);
                }
            };
            // Opens Alipay's scanner, where the saved QR image is picked from the album.
            _TakePhotoView.Click += (sender, e) => Mvx.Resolve<IDeviceService>().OpenUrl("alipayqr://platformapi/startapp?saId=10000007");

            var set = this.CreateBindingSet<OtherPaySuccessActivity, OtherPaySuccessViewModel>();
            set.Bind<BindableProgress>(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);
            set.Apply();

            // The view model may fill the image data after this screen is created, so the image is
            // shown again when it arrives.
            ShowQRCode();
            ViewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.ImageBase64Data))
                {
                    ShowQRCode();
                }
            };
        }

        private void ShowQRCode()
        {
            try {
                // Flag 0 is the default Base64 decoding. A malformed string throws here and is
                // only traced, which leaves the previous bitmap and image in place.
                byte[] decodedString = Android.Util.Base64.Decode(ViewModel.ImageBase64Data, (Android.Util.Base64Flags)0);
                _QRCodeBitmap = BitmapFactory.DecodeByteArray(decodedString, 0, decodedString.Length);
                _QRCodeImageView.SetImageBitmap(_QRCodeBitmap);
            }
            catch (Exception e)
            {
                Mvx.Trace("decodedString error:" + e.StackTrace);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Only one permission is requested, so only the first result is checked. A denial does
            // nothing, and the user has to tap save again.
            if (requestCode == REQUEST_CODE_REQUEST_PERMISSION && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
            {
                SaveQRCode();
            }
        }

        /// <summary>
        /// Puts the QR image into the photo album under a time-stamp name.
        /// </summary>
        private void SaveQRCode()
        {
            // A null bitmap skips the insert, and InsertImage returns null when it fails; either
            // case shows the failure toast, otherwise the success toast. The view model's
            // PostScript becomes the image description.
            var url = _QRCodeBitmap == null ? null : MediaStore.Images.Media.InsertImage(ContentResolver, _QRCodeBitmap, GetTimeStamp(), ViewModel.PostScript);
            Toast.MakeText(this, url == null ? "保存二维码失败!" : "保存二维码成功!", ToastLength.Short).Show();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // The guard stops ShowTutorialDialog from gaining another handler each time the screen
            // starts again.
            if (ViewModel.IsInitialized)
            {
                return;
            }

            ViewModel.IsInitialized = true;
            ViewModel.ShowTutorialDialog +=  () =>
            {
                var dialog = new TopSpeedAlipayGuideDialog();
                // The dialog is shown through a fragment transaction, tagged with the dialog's
                // type name.
                dialog.Show(SupportFragmentManager.BeginTransaction(), nameof(TopSpeedAlipayGuideDialog));
            };
        }
        
        /// <summary>
        /// Returns whole seconds since the Unix epoch in UTC, rounded to the nearest value by
        /// Convert.ToInt64. For example, 1700000000.6 seconds gives "1700000001". The result serves
        /// as the saved image's title.
        /// </summary>
        public static String GetTimeStamp() {
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0,0)).TotalSeconds).ToString();
        }
    }
}
