using System.Collections;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.Controls
{
    /// <summary>
    /// Puts the fixed header and footer rows of an ExtendListView around the rows of an MvxAdapter,
    /// so the list can still be bound: ItemsSource and the item template go to the wrapped adapter.
    /// </summary>
    public class HeaderMvxAdapter : HeaderViewListAdapter, IMvxAdapter
    {
        private readonly IMvxAdapter _Adapter;

        public HeaderMvxAdapter(IList<ListView.FixedViewInfo> headerViewInfos, IList<ListView.FixedViewInfo> footerViewInfos, IMvxAdapter adapter)
            : base(headerViewInfos, footerViewInfos, adapter)
        {
            _Adapter = adapter;
        }

        public IEnumerable ItemsSource
        {
            get { return _Adapter.ItemsSource; }
            set { _Adapter.ItemsSource = value; }
        }

        public int ItemTemplateId
        {
            get { return _Adapter.ItemTemplateId; }
            set { _Adapter.ItemTemplateId = value; }
        }

        /// <summary>
        /// A list shows no drop-down, so a drop-down row is the row itself, headers and footers
        /// included.
        /// </summary>
        public View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }
    }
}
