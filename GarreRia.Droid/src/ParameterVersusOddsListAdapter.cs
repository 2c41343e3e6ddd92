/*
 * Binds a list whose row views are each created as a ParameterVersusOddsListItemView, whatever the
 * data context. Recycling, template handling and binding are left to MvxAdapter, and both
 * constructors pass straight to the base.
 */
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid
{
    public class ParameterVersusOddsListAdapter : MvxAdapter
    {
        public ParameterVersusOddsListAdapter(Android.Content.Context context) : base(context)
        {
        }

        public ParameterVersusOddsListAdapter(Android.Content.Context context, MvvmCross.Binding.Droid.BindingContext.IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }
       
        protected override IMvxListItemView CreateBindableView(object dataContext, Android.Views.ViewGroup parent, int templateId)
        {
            return new ViewCells.ParameterVersusOddsListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
        }
    }
}
