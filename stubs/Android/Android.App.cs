// Stand-in of Android's Android.App for building GarreRia off-device: plain, members that the project calls only.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Application : ContextWrapper
    {
    }

    /// <summary>
    /// A screen. Nothing is drawn: lifecycle methods do nothing until a subclass overrides them,
    /// the content view is kept so that FindViewById can search it, and calls that would show
    /// something write one line to standard output.
    /// </summary>
    public class Activity : ContextThemeWrapper
    {
        private View _ContentView;

        public Intent Intent { get; set; } = new Intent();

        public string Title { get; set; }

        public View CurrentFocus => null;

        public IWindowManager WindowManager => Display.DefaultWindowManager;

        public Window Window { get; } = new Window();

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        public virtual void OnBackPressed()
        {
            // Back only writes a line here, while Android's default finishes the activity, so
            // nothing closes.
            Console.WriteLine("[Android] Back: " + GetType().FullName + " closes");
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        public virtual void SetContentView(int layoutResID)
        {
            SetContentView(LayoutInflater.Inflate(layoutResID, null));
        }

        public virtual void SetContentView(View view)
        {
            _ContentView = view;
        }

        public View FindViewById(int id)
        {
            return _ContentView?.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return FindViewById(id) as T;
        }

        public bool MoveTaskToBack(bool nonRoot)
        {
            Console.WriteLine("[Android] MoveTaskToBack: " + GetType().FullName);
            // The task is not moved, yet true is returned; Android returns whether it actually
            // moved the task.
            return true;
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Console.WriteLine("[Android] StartActivityForResult: " + intent);
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context, int themeResId)
        {
        }

        public bool IsShowing { get; internal set; }

        public Window Window { get; } = new Window();

        public bool RequestWindowFeature(int featureId)
        {
            return true;
        }

        /// <summary>
        /// The view is dropped in this stub, while Android shows it as the dialog's content.
        /// </summary>
        public void SetContentView(View view)
        {
        }

        public void SetCancelable(bool flag)
        {
        }

        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void SetOnKeyListener(IDialogInterfaceOnKeyListener listener)
        {
        }

        public void Cancel()
        {
            IsShowing = false;
        }

        public void Dismiss()
        {
            IsShowing = false;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }

        public string Theme { get; set; }

        public string Icon { get; set; }

        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }

        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
        }

        public string[] Categories { get; set; }

        public string DataScheme { get; set; }
    }
}
