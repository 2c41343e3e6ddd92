/*
 * Two View subclasses that declare only a context constructor and add no drawing, state or
 * behaviour.
 */
using Android.Content;

namespace GarreRia.Droid.Controls
{
    public class XListViewHeader : Android.Views.View
    {
        public XListViewHeader(Context content) : base(content)
        {
        }
    }

    public class XListViewFooter : Android.Views.View
    {
        public XListViewFooter(Context content) : base(content)
        {
        }
    }
}
