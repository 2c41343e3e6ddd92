/*
 * Feeds an expandable list from a sequence of competition view models, each a group whose
 * EventViewModels are its children. Groups and children are fetched by position from ItemsSource
 * and rendered through GetBindableView. GetBindableView reuses a recycled row only when its stored
 * template matches; otherwise it builds a row class chosen by the data context's type. Expand and
 * collapse events are written back into each group's IsCollapsed flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MvvmCross.Binding.ExtensionMethods;
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Binding.Attributes;
using GarreRia.Droid.ViewCells;
using MvvmCross.Binding;
using GarreRia.ViewModels;
using MvvmCross.Core.ViewModels;

namespace GarreRia.Droid
{
    public class CompetitionSectionInCollectionAdapter : MvxExpandableListAdapter
    {
        /// <summary>
        /// Null until a source is assigned; Count and the child lookups enumerate it directly, so
        /// they need it set first.
        /// </summary>
        private IEnumerable<GenericCompetitionViewModel> _ItemsSource;

        /// <summary>
        /// Set by the host view to expand the groups; the adapter calls it whenever a non-null
        /// source arrives.
        /// </summary>
        public Action ExpandAllGroupAction { get; set; }

        public IEnumerable<GenericCompetitionViewModel> ItemsSource
        {
            get { return _ItemsSource; }
            set
            {
                // Assigning the same instance again is ignored, so neither the expand callback nor
                // a refresh runs.
                if (_ItemsSource == value)
                    return;
                _ItemsSource = value;

                if (_ItemsSource != null) {

                    // Expansion is requested before NotifyDataSetChanged, so the list redraws with
                    // the new groups already opened; assigning null skips this but still
                    // refreshes.
                    ExpandAllGroupAction?.Invoke();
                }
                NotifyDataSetChanged();
            }
        }

        public CompetitionSectionInCollectionAdapter(Context context) : base(context)
        {
        }

        public CompetitionSectionInCollectionAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        public int OtherItemTemplateId { get; set; }

        /// <summary>
        /// Group count is the number of items in the source, which must be assigned before the list
        /// asks for it.
        /// </summary>
        public override int Count => _ItemsSource.Count();

        /// <summary>
        /// Copies the list's expansion state into the group's view model: expanding stores true in
        /// IsCollapsed, and collapsing, below, stores false.
        /// </summary>
        public override void OnGroupExpanded(int groupPosition)
        {
            var raw = ItemsSource.ElementAt(groupPosition);
            (raw as GenericCompetitionViewModel).IsCollapsed = true;
        }

        public override void OnGroupCollapsed(int groupPosition)
        {
            var raw = ItemsSource.ElementAt(groupPosition);
            (raw as GenericCompetitionViewModel).IsCollapsed = false;

        }

        public override int GetChildrenCount(int groupPosition)
        {
            // Child count is the group's EventViewModels count; the cast expects every source item
            // to be a GenericCompetitionViewModel.
            var item = ItemsSource.ElementAt(groupPosition) as GenericCompetitionViewModel;
            return item.EventViewModels.Count;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return base.GetChild(groupPosition, childPosition);
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            object itemViewDataContext = this.GetRawGroup(groupPosition);
            // Groups are rendered with GroupTemplateId through the same recycling path as
            // children.
            return this.GetBindableView(convertView, itemViewDataContext, parent, this.GroupTemplateId);
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            object itemViewDataContext = this.GetRawItem(groupPosition, childPosition);

            // InplayOtherEventViewModel children get their own layout and all other children use
            // ItemTemplateId, so one group can mix two row templates.
            if (itemViewDataContext is InplayOtherEventViewModel) {

              return  this.GetBindableView(convertView, itemViewDataContext, parent, this.OtherItemTemplateId);
            }
            return this.GetBindableView(convertView, itemViewDataContext, parent, this.ItemTemplateId);
        }

        public override object GetRawGroup(int groupPosition)
        {
            // Returns null rather than enumerating when no source is set.
            return ItemsSource?.ElementAt(groupPosition);
        }

        public override object GetRawItem(int groupPosition, int position)
        {
            var item = ItemsSource.ElementAt(groupPosition) as GenericCompetitionViewModel;
            // The child position indexes straight into EventViewModels, so it must be below
            // GetChildrenCount for that group.
            return item.EventViewModels[position];
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            IMvxListItemView bindableView = null;
            var bindableConvertView = convertView?.Tag as IMvxListItemView;
            // A recycled row is reused only if its Tag holds a list item view built for the same
            // template; for example, a row made with ItemTemplateId is not reused for an
            // OtherItemTemplateId child, and a new one is created instead.
            if (convertView != null && bindableConvertView.TemplateId == templateId)
            {
                bindableView = bindableConvertView;
            }

            if (bindableView == null)
            {
                bindableView = this.CreateBindableView(dataContext, parent, templateId);
                // Storing the item view on its content's Tag is what lets the check above find it
                // when Android hands this row back for reuse.
                bindableView.Content.Tag = (Java.Lang.Object)bindableView;
            }
            // Binding runs for both reused and new rows, so a recycled row shows the current data
            // context.
            this.BindBindableView(dataContext, bindableView);
            return bindableView.Content;
        }
        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            // The type checks run in order and the first match wins; anything unmatched falls back
            // to the base view creation.
            if (dataContext is GenericCompetitionViewModel) {

                return new InplayOddsGroupListItemView(base.Context, this.BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }

            if (dataContext is InplayFootBallEventViewModel)
                return new InplayOddsListItemView(base.Context, this.BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);

            if (dataContext is GenericFootBallEventViewModel)
                return new CollectionSportOddsListItemView(base.Context, this.BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);

            if (dataContext is InplayOtherEventViewModel) {

                return new InplayOtherOddsListItemView(base.Context, this.BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }
           

            return base.CreateBindableView(dataContext, parent, templateId);
        }
    }
}
