/*
 * Lists last-bet view models, giving parlay orders one row layout and single orders another,
 * chosen from IsParlay.
 */
using Android.Content;
using Android.Views;
using GarreRia.ViewModels;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.Extensions
{
    public class LastBetOrderListAdapter : MvxAdapter
    {
        public LastBetOrderListAdapter(Context context) : base(context)
        {
        }

        public LastBetOrderListAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        /// <summary>
        /// Two view types keep each recycled row tied to the layout it was inflated from.
        /// </summary>
        public override int ViewTypeCount => 2;

        /// <summary>
        /// Returns 0 for parlay and 1 for single, the same split GetView uses; each item must be a
        /// LastBetOrderViewModel, or model is null.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var model = GetRawItem(position) as LastBetOrderViewModel;
            if (model.IsParlay)
            {
                return 0;
            }
            else
                return 1;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var model = GetRawItem(position) as LastBetOrderViewModel;

            if (model.IsParlay)
            {
                return base.GetView(position, convertView, parent, Resource.Layout.item_lastbet_parlay);
            }
            return base.GetView(position, convertView, parent, Resource.Layout.item_lastbet_order);
        }
    }
}
