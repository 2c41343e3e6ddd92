// Stand-in of HockeyApp's Android crash reporter for building GarreRia off-device: plain, members that the project calls only; nothing is reported.
namespace HockeyApp.Android
{
    public static class CrashManager
    {
        public static void Register(global::Android.Content.Context context, string appIdentifier)
        {
        }
    }
}
