// Stand-in of MvvmCross 5.1's current-top-activity service (MvvmCross.Platform.Droid.Platform) for building GarreRia off-device: plain, the activity last created or resumed.
using Android.App;

namespace MvvmCross.Platform.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        /// <summary>
        /// The activity in front, or null when none has been created.
        /// </summary>
        Activity Activity { get; }
    }

    /// <summary>
    /// The one tracker: MvvmCross activities report themselves here when created and resumed;
    /// the Android setup registers it.
    /// </summary>
    internal class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public static readonly MvxAndroidCurrentTopActivity Instance = new MvxAndroidCurrentTopActivity();

        public Activity Activity { get; set; }
    }
}
