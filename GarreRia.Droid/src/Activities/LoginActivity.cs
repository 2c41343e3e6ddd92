using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Media;
using Android.Views;
using GarreRia.Droid.Controls;
using GarreRia.Droid.Dialogs;
using GarreRia.Helpers;
using GarreRia.Services;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", MainLauncher = true, LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] {Android.Content.Intent.ActionView},
        Categories = new[] {Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable},
        DataScheme = "garreria")] //注册在AndroidManifest.xml里可以在外部访问, data:scheme="garreria://?token={token}&membername={membername}"
    public class LoginActivity : BaseActivity<LoginViewModelEx>, MediaPlayer.IOnCompletionListener
    {
        #region 引导页

        // Static, so it can be read without an instance; OnStart resets it to false on every start
        // and sets it to true only when the stored version name differs from the running app's
        // version name.
        public static bool IsHasGuide { get; set; }
        // Name of the private shared-preferences file whose "Version" entry OnStart compares
        // against the current version name.
        private const string SHAREDPREFERENCES_NAME = "first_pref";

        #endregion

        private CheckBox _CheckBoxInLogin;
        private CheckBox _CheckBoxInRegister;
        private CheckBox _CheckBoxInProxy;

        private View _LoginView;
        private View _RegisterView;
        private RelativeLayout _GestureLoginView;

        private View _OpenRegisterButton;
        private View _BackLoginButton;
        private View _AccountLoginButton;
        private GestureUnLockViewGroup _GestureUnLockViewGroup;
        private VideoView _VideoView;

        // Layout resource for this screen, supplied to the base activity.
        protected override int _ResourceId => Resource.Layout.Activity_Login;

        #region Video function

        //视频播放完成调用此方法
        public void OnCompletion(MediaPlayer mp)
        {
            // Rewinding and restarting on completion makes the background video loop.
            _VideoView.SeekTo(0);
            _VideoView.Start();
        }

        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // A view model may not have been supplied on launch (for example when started from a
            // browser link), so one is loaded through the MvvmCross loader.
            if (ViewModel == null)
                ViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest<LoginViewModelEx>(), null) as LoginViewModelEx;

            #region 设置SysUrlScheme

            Mvx.Trace("Scheme:" + Intent.Scheme);
            // Intent.Data is non-null only when the activity was opened through a URI, such as one
            // matching the intent filter's scheme.
            var url = Intent.Data;
            if (url != null)
            {
                Mvx.Trace(string.Format("url.Query:" + url.Query));
                var dic = url.Query.ParseString();
                // The message is published only when both keys are present; a link carrying just a
                // token, or just a member name, is ignored.
                if (dic.ContainsKey("token") && dic.ContainsKey("membername"))
                {
                    Mvx.Resolve<IMessengerService>().PublishUrlSchemeMessage(dic["token"], dic["membername"]);
                }
            }

            #endregion

            _CheckBoxInLogin = FindViewById<CheckBox>(Resource.Id.CheckBox_Login);
            _CheckBoxInRegister = FindViewById<CheckBox>(Resource.Id.CheckBox_Register);
            _CheckBoxInProxy = FindViewById<CheckBox>(Resource.Id.CheckBox_Proxy);

            _VideoView = FindViewById<VideoView>(Resource.Id.videoView);
            _LoginView = FindViewById<View>(Resource.Id.Login);
            _RegisterView = FindViewById<View>(Resource.Id.Register);
            _OpenRegisterButton = FindViewById<View>(Resource.Id.OpenRegisterButton);
            _BackLoginButton = FindViewById<View>(Resource.Id.BackLoginButton);
            _AccountLoginButton = FindViewById<View>(Resource.Id.AccountLoginButton);
            _GestureLoginView = FindViewById<RelativeLayout>(Resource.Id.GestureLogin);
            _GestureUnLockViewGroup = FindViewById<GestureUnLockViewGroup>(Resource.Id.mGestureUnLockViewGroup);
            
            var set = this.CreateBindingSet<LoginActivity, LoginViewModelEx>();
            // Both the login and register checkboxes are bound to IsSavePassword, so ticking one
            // is reflected in the other.
            set.Bind(_CheckBoxInLogin).For(x => x.Checked).To(vm => vm.IsSavePassword);
            set.Bind(_CheckBoxInRegister).For(x => x.Checked).To(vm => vm.IsSavePassword);
            set.Bind(_CheckBoxInProxy).For(x => x.Checked).To(vm => vm.IsSportProxyEnable);
            set.Bind(_BindableProgress).For(vm => vm.Visible).To(vm => vm.IsBusy);
            // The gesture unlock control reports its result through the view model's gesture login
            // command.
            set.Bind(_GestureUnLockViewGroup).For(x => x.Verification).To(vm => vm.LoginWithGestureCommand);
            set.Apply();

            // Account login shows the login form and hides both the register form and the gesture
            // unlock panel; the register buttons below toggle only the login and register forms.
            _AccountLoginButton.Click += (sender, e) =>
            {
                _LoginView.Visibility = ViewStates.Visible;
                _RegisterView.Visibility = ViewStates.Invisible;
                _GestureLoginView.Visibility = ViewStates.Invisible;
            };
            _OpenRegisterButton.Click += (sender, e) =>
            {
                // Gone removes the login form from the layout, whereas Invisible elsewhere keeps
                // its space.
                _LoginView.Visibility = ViewStates.Gone;
                _RegisterView.Visibility = ViewStates.Visible;
            };
            _BackLoginButton.Click += (sender, e) =>
            {
                _LoginView.Visibility = ViewStates.Visible;
                _RegisterView.Visibility = ViewStates.Gone;
            };

            #region video

            var videoPath = "android.resource://" +
                            PackageName +
                            "/" +
                            Resource.Raw.bl_loginG;
            PlayVideoView(videoPath);

            #endregion
        }

        protected override void OnStart()
        {
            base.OnStart();

            ViewModel.IsFirstGame = false;
            IsHasGuide = false;
            var preferences = GetSharedPreferences(SHAREDPREFERENCES_NAME, FileCreationMode.Private);
            // An empty default means a first install never matches the current version, so the
            // guide is shown.
            var version = preferences.GetString("Version", "");
            var currentVersion = Tools.GetAppVersionName(this);
            if (version != currentVersion)
            {
                ViewModel.IsFirstGame = true;
                IsHasGuide = true;
            }

            // While the guide is shown, the method returns early, so the video is not resumed and
            // the one-time setup below is skipped for this start.
            if (IsHasGuide)
            {
                ViewModel.ShowGuideCommand.Execute();
                return;
            }

            // Resumes the video paused in OnPause; the null check covers the view not being
            // assigned.
            _VideoView?.Start();

            // OnStart runs every time the activity becomes visible; this flag keeps the commands
            // from being executed again and the event handlers from being attached twice, which
            // would open duplicate dialogs.
            if (ViewModel.IsInitialized) return;

            ViewModel.IsInitialized = true;

            ViewModel.VersionUpdateCommand.Execute();
            ViewModel.GetBestSportProxyUrlCommand.Execute();

            // Each handler below only switches panels or opens a dialog fragment; the view model
            // decides when to raise them.
            ViewModel.ShowLoginView += () =>
            {
                _LoginView.Visibility = ViewStates.Visible;
                _RegisterView.Visibility = ViewStates.Invisible;
            };
            ViewModel.ShowGestureUnLockView += () =>
            {
                _LoginView.Visibility = ViewStates.Invisible;
                _RegisterView.Visibility = ViewStates.Invisible;
                _GestureLoginView.Visibility = ViewStates.Visible;
            };
            ViewModel.ShowDownloadBetAppView += () =>
            {
                var dialog = new DownloadBetAppDialog {DataContext = ViewModel.DownloadBetAppViewModel};
                dialog.Show(SupportFragmentManager.BeginTransaction(), "DownloadBetAppDialog");
            };
            ViewModel.ShowOpenH5SportDialog += () =>
            {
                var dialog = new Dialogs.AlertDialog {DataContext = ViewModel.ShowOpenH5SportDialogViewModel};
                dialog.Show(SupportFragmentManager.BeginTransaction(), "ShowOpenH5SportDialog");
            };
            ViewModel.ShowLimitAccessDialog += () =>
            {
                var dialog = new LimitAccessDialog {DataContext = ViewModel.DialogLimitAccessModel};
                dialog.Show(SupportFragmentManager.BeginTransaction(), "LimitAccessDialog");
            };
            // The four values are passed unchanged from the view model's event to the update
            // dialog's constructor.
            ViewModel.ShowVersionUpdateDialog += (force, description, link, showRequestPermissionBefore) =>
            {
                var dialog = new UpdateVersionDialog(force, description, link, showRequestPermissionBefore);
                dialog.Show(SupportFragmentManager.BeginTransaction(), "UpdateVersionDialog");
            };
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Pauses playback while the activity is not in the foreground; OnStart resumes it.
            _VideoView?.Pause();
        }

        private void PlayVideoView(string videoPath)
        {
            var path = videoPath.Trim();
            var file = new Java.IO.File(path);
            if (file.Exists())
            {
                Toast.MakeText(this, "视频文件路径错误:" + videoPath, ToastLength.Short).Show();
            }

            // The listener is this activity, so OnCompletion restarts the video from the
            // beginning.
            _VideoView.SetVideoPath(path);
            _VideoView.Start();
            //为VideoView绑定事件，视频播放完成则会触发该事件。
            _VideoView.SetOnCompletionListener(this);
            // Resizing runs after playback has started, so the video view ends up matching the
            // display.
            ResetVideoSize();
        }

        private void ResetVideoSize()
        {
            // Fills the metrics with the default display's size in pixels, for example 1080 by
            // 1920, and copies them into the video view's layout parameters.
            var metric = new Android.Util.DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metric);
            //将当前屏幕的核心渲染对象的宽度值赋给VideoView对象
            var layout_params = _VideoView.LayoutParameters;
            layout_params.Width = metric.WidthPixels;
            //将当前屏幕的核心渲染对象的高度值赋给VideoView对象
            layout_params.Height = metric.HeightPixels;
            // Layout parameters are reassigned so the view picks up the changed width and height.
            _VideoView.LayoutParameters = layout_params;
        }
    }
}
