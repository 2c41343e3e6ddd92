using Android.Content;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using GarreRia.Droid.ViewCells;
using GarreRia.ViewModels;

namespace GarreRia.Droid
{
    /// <summary>
    /// Expandable list of the pre-match odds pages (early, parlay): competitions as groups and
    /// their matches as children. It works as the collection adapter does, except that a match
    /// row has no favourite checkbox.
    /// </summary>
    public class CompetitionSectionAdapter : CompetitionSectionInCollectionAdapter
    {
        public CompetitionSectionAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            if (dataContext is GenericFootBallEventViewModel)
                return new GenericSportOddsListItemView(base.Context, this.BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);

            return base.CreateBindableView(dataContext, parent, templateId);
        }
    }
}
