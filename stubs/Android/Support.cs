// Stand-in of the Android Support libraries (V4 App/View/Content/Widget, V7 App/Widget, Design) for building GarreRia off-device: plain, members that the project calls only.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    /// <summary>
    /// A fragment is attached to its activity when a transaction adding it is committed; its
    /// lifecycle methods do nothing until a subclass overrides them.
    /// </summary>
    public class Fragment : Java.Lang.Object
    {
        /// <summary>
        /// Fragments, pagers, tabs and compat helpers that keep just enough state to run
        /// off-device: a committed transaction attaches its fragments to the manager's activity,
        /// and a tab layout set up with a pager mirrors its page count and follows its page
        /// changes.
        /// </summary>
        public FragmentActivity Activity { get; internal set; }

        public Context Context => Activity;

        public Resources Resources => Activity?.Resources;

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }

    public static class ActivityCompat
    {
        /// <summary>
        /// This stub only writes the permissions to standard output, unlike Android, which asks the
        /// user and later reports the result to the activity.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            Console.WriteLine("[Android] RequestPermissions: " + string.Join(", ", permissions));
        }
    }

    public class FragmentActivity : Activity
    {
        private FragmentManager _SupportFragmentManager;

        public FragmentManager SupportFragmentManager => _SupportFragmentManager ?? (_SupportFragmentManager = new FragmentManager(this));
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(FragmentActivity activity)
        {
            Activity = activity;
        }

        internal FragmentActivity Activity { get; }

        /// <summary>
        /// Nothing is ever put on the back stack.
        /// </summary>
        public int BackStackEntryCount => 0;

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private static int _LastCommitId;
        private readonly FragmentManager _Manager;
        private readonly List<Fragment> _Added = new List<Fragment>();

        internal FragmentTransaction(FragmentManager manager)
        {
            _Manager = manager;
        }

        public FragmentTransaction Add(Fragment fragment, string tag)
        {
            _Added.Add(fragment);
            return this;
        }

        public int Commit()
        {
            foreach (var fragment in _Added)
            {
                fragment.Activity = _Manager.Activity;
            }
            // This stub returns a rising positive id on every commit, unlike Android, which
            // returns a negative number when the transaction was not added to the back stack.
            return System.Threading.Interlocked.Increment(ref _LastCommitId);
        }
    }

    /// <summary>
    /// Showing a dialog fragment attaches it and writes its class and tag to standard output.
    /// </summary>
    public class DialogFragment : Fragment
    {
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new Dialog(Activity, 0);
        }

        public virtual void Show(FragmentManager manager, string tag)
        {
            Show(manager.BeginTransaction(), tag);
        }

        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            Console.WriteLine("[Android] ShowDialog: " + GetType().FullName + " (" + tag + ")");
            return transaction.Add(this, tag).Commit();
        }
    }

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        /// <summary>
        /// The fragment manager is ignored in this stub, unlike Android, which uses it to add page
        /// fragments.
        /// </summary>
        protected FragmentPagerAdapter(FragmentManager fm)
        {
        }

        public abstract Fragment GetItem(int position);

        /// <summary>
        /// No fragment view is created off-device, so no view belongs to a page.
        /// </summary>
        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            return false;
        }
    }
}

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        /// <summary>
        /// This stub returns null, unlike FragmentPagerAdapter on Android, which gets the page's
        /// fragment from GetItem and adds it.
        /// </summary>
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            return null;
        }

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public virtual void FinishUpdate(ViewGroup container)
        {
        }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return null;
        }
    }

    /// <summary>
    /// Keeps its adapter and page; moving to another page tells the page-change listeners.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        private readonly List<IOnPageChangeListener> _PageChangeListeners = new List<IOnPageChangeListener>();
        private int _CurrentItem;

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PagerAdapter Adapter { get; set; }

        public int PageMargin { get; set; }

        public int OffscreenPageLimit { get; set; }

        public int CurrentItem
        {
            get => _CurrentItem;
            // Any value is stored without checking it against the adapter's page count, unlike
            // Android, which keeps the page within range.
            set
            {
                if (_CurrentItem == value)
                {
                    return;
                }
                _CurrentItem = value;
                foreach (var listener in _PageChangeListeners.ToArray())
                {
                    listener.OnPageSelected(value);
                }
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener)
        {
            _PageChangeListeners.Add(listener);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        public interface IOnPageChangeListener
        {
            void OnPageScrollStateChanged(int state);

            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageSelected(int position);
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// Only the platform colours are known off-device; any other id gives 0.
        /// </summary>
        public static int GetColor(Context context, int id)
        {
            return id == Android.Resource.Color.White ? unchecked((int)0xFFFFFFFF) : 0;
        }

        /// <summary>
        /// Off-device every permission counts as granted.
        /// </summary>
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission)
        {
            return Android.Content.PM.Permission.Granted;
        }
    }
}

namespace Android.Support.V4.Widget
{
    public static class TextViewCompat
    {
    }
}

namespace Android.Support.V7.App
{
    public abstract class AppCompatDelegate
    {
    }
}

namespace Android.Support.V7.View.Menu
{
    public class MenuBuilder : Java.Lang.Object
    {
    }
}

namespace Android.Support.V7.Widget.Helper
{
    public class ItemTouchHelper : Java.Lang.Object
    {
    }
}

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// The layout manager is ignored in this stub, unlike Android, which keeps it and lays out
        /// items with it.
        /// </summary>
        public virtual void SetLayoutManager(LayoutManager layout)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;

        /// <summary>
        /// Orientation and reverse layout are ignored in this stub.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
        }
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        public class MenuItemClickEventArgs : EventArgs
        {
        }
    }
}

namespace Android.Support.Design.Widget
{
    using Android.Support.V4.View;

    /// <summary>
    /// Set up with a pager, it has one tab a page; selecting another tab raises TabSelected.
    /// </summary>
    public class TabLayout : HorizontalScrollView
    {
        private readonly List<Tab> _Tabs = new List<Tab>();

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public int TabCount => _Tabs.Count;

        public int SelectedTabPosition { get; private set; }

        public void SetupWithViewPager(ViewPager viewPager)
        {
            _Tabs.Clear();
            var count = viewPager.Adapter?.Count ?? 0;
            for (var i = 0; i < count; i++)
            {
                // Tabs get no text from the adapter's page titles in this stub, unlike Android.
                _Tabs.Add(new Tab());
            }
            SelectedTabPosition = viewPager.CurrentItem;
            viewPager.AddOnPageChangeListener(new PageListener(this));
        }

        public Tab GetTabAt(int index)
        {
            return index >= 0 && index < _Tabs.Count ? _Tabs[index] : null;
        }

        private void Select(int position)
        {
            SelectedTabPosition = position;
            TabSelected?.Invoke(this, new TabSelectedEventArgs());
        }

        public class Tab : Java.Lang.Object
        {
            internal Tab()
            {
            }

            /// <summary>
            /// The view is ignored in this stub, unlike Android, which shows it as the tab's
            /// content.
            /// </summary>
            public Tab SetCustomView(View view)
            {
                return this;
            }
        }

        public class TabSelectedEventArgs : EventArgs
        {
        }

        private sealed class PageListener : ViewPager.IOnPageChangeListener
        {
            private readonly TabLayout _Owner;

            public PageListener(TabLayout owner)
            {
                _Owner = owner;
            }

            public void OnPageScrollStateChanged(int state)
            {
            }

            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
            }

            public void OnPageSelected(int position)
            {
                _Owner.Select(position);
            }
        }
    }
}
