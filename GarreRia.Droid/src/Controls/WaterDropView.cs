/*
 * Declares only a parameterless constructor and holds no state or behaviour.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace GarreRia.Droid.Controls
{
    public class WaterDropView
    {
        public WaterDropView()
        {
        }
    }
}
