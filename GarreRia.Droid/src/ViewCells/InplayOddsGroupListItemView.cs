/*
 * Renders one competition header row in an MvvmCross list, showing its title text and an arrow
 * whose rotation reflects whether the group is collapsed. The constructor finds both child views
 * in the inflated Content and binds them to a GenericCompetitionViewModel. Through that binding,
 * the view model's IsCollapsed drives the arrow via this view's IsCollapsed setter.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding;
using MvvmCross.Binding.Droid.Target;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using MvvmCross.Platform.UI;

using GarreRia.ViewModels;

namespace GarreRia.Droid.ViewCells
{
    public class InplayOddsGroupListItemView : MvxListItemView
    {
        private bool _IsCollapsed;

        public bool IsCollapsed {
            get {
                return _IsCollapsed;
            }
            set {
                _IsCollapsed = value;
                // Collapsed turns the arrow 90 degrees, and expanded returns it to 0. The setter
                // uses _ArrowImage, so the image must be found before any binding assigns the
                // property.
                if (_IsCollapsed) {
                    _ArrowImage.Rotation = 90.0f;
                } else {
                    _ArrowImage.Rotation = 0.0f;
                }
            }
        }

        private readonly TextView _CompetitionName;
        private readonly ImageView _ArrowImage;

        public InplayOddsGroupListItemView (Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base (context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            this._IsCollapsed = true;

            _CompetitionName = Content.FindViewById<TextView> (Resource.Id.competition_name_text);
            _ArrowImage = Content.FindViewById<ImageView> (Resource.Id.competition_status_image);

            // The IsCollapsed binding targets this row view itself, which is why that property has
            // a public setter.
            var set = this.CreateBindingSet<InplayOddsGroupListItemView, GenericCompetitionViewModel> ();
            set.Bind (_CompetitionName).To (vm => vm.SectionTitle);
            set.Bind ().For (x => x.IsCollapsed).To (vm => vm.IsCollapsed);
            set.Apply ();
        }
    }
}
