/*
 * Lists parlay rows where StatementBetViewModel items use the result layout and every other item
 * uses the plain parlay layout.
 */
using Android.Content;
using Android.Views;
using GarreRia.ViewModels;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.Extensions
{
    public class ParlayResultsListAdapter : MvxAdapter
    {
        public ParlayResultsListAdapter(Context context) : base(context)
        {
        }

        public ParlayResultsListAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        /// <summary>
        /// Two view types so a recycled row only returns to the layout it was built with.
        /// </summary>
        public override int ViewTypeCount => 2;

        /// <summary>
        /// Type 0 for StatementBetViewModel and 1 for everything else, matching GetView's choice;
        /// as a type test it accepts any item, and null lands in type 1.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var model = GetRawItem(position);
            if (model is StatementBetViewModel)
            {
                return 0;
            }
            return 1;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var model = GetRawItem(position);

            if (model is StatementBetViewModel)
            {
                return base.GetView(position, convertView, parent, Resource.Layout.item_parlay_result);
            }
            return base.GetView(position, convertView, parent, Resource.Layout.item_parlay);
        }
    }
}
