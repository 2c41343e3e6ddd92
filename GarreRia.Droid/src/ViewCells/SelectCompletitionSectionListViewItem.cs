/*
 * Renders a collapsible competition section header in a list, binding the section name to a
 * TextView and the view model's IsCollapsed flag to a property that rotates the arrow image.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using GarreRia.ViewModels;

namespace GarreRia.Droid.ViewCells
{
    public class SelectCompletitionSectionListViewItem : MvxListItemView
    {
        bool _IsCollapsed;

        readonly TextView _CompetitionName;
        readonly ImageView _ArrowImage;

        /// <summary>
        /// Collapsed turns the arrow to 90 degrees and expanded turns it back to 0. The flag drives
        /// nothing else here.
        /// </summary>
        public bool IsCollapsed
        {
            get => _IsCollapsed;
            set
            {
                _IsCollapsed = value;

                if (_IsCollapsed)
                {
                    _ArrowImage.Rotation = 90;
                }
                else
                {
                    _ArrowImage.Rotation = 0;
                }
            }
        }

        public SelectCompletitionSectionListViewItem
            (Context context,
            IMvxLayoutInflaterHolder layoutInflaterHolder,
            object dataContext,
            ViewGroup parent,
            int templateId)
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            // Sets the field rather than the property, because the arrow image is not looked up
            // yet and the setter would use it. The rotation stays untouched until the binding sets
            // IsCollapsed.
            _IsCollapsed = true;

            _CompetitionName = Content.FindViewById<TextView>(Resource.Id.competitionSectionName);
            _ArrowImage = Content.FindViewById<ImageView>(Resource.Id.competitionExpandArrow);

            var set = this.CreateBindingSet<SelectCompletitionSectionListViewItem, CompletitionSectionViewModel>();
            set.Bind(_CompetitionName).To(vm => vm.Name);
            // Targets this item itself, so each change to the view model's IsCollapsed runs the
            // setter above.
            set.Bind().For(x => x.IsCollapsed).To(vm => vm.IsCollapsed);
            set.Apply();
        }
    }
}
