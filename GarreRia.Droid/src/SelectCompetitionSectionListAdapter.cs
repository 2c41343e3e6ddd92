/*
 * Supplies an expandable list of competition sections, with each section's Items as its children.
 * It keeps its own typed ItemsSource, and the overrides for counts, raw groups and raw items all
 * read that field. Views come from GetBindableView, which reuses a tagged convert view with a
 * matching template id or creates a new cell. Sections get a dedicated cell, while children fall
 * back to the base cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using GarreRia.ViewModels;
using MvvmCross.Binding.ExtensionMethods;
using GarreRia.Droid.ViewCells;

namespace GarreRia.Droid
{
    public class SelectCompetitionSectionListAdapter : MvxExpandableListAdapter
    {
        public Action ExpandAllGroupAction { get; set; }

        private IEnumerable<CompletitionSectionViewModel> _ItemsSource;

        /// <summary>
        /// Declared with new, so code that reaches ItemsSource through the base type sees the base
        /// property, not this one. Like the other adapter, assigning the same instance again does
        /// nothing, and a non-null source triggers ExpandAllGroupAction before the list is
        /// notified.
        /// </summary>
        public new IEnumerable<CompletitionSectionViewModel> ItemsSource
        {
            get { return _ItemsSource; }
            set
            {
                if (_ItemsSource == value)
                    return;

                this._ItemsSource = value;
                if (_ItemsSource != null)
                {
                    ExpandAllGroupAction?.Invoke();
                }
                this.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Counts the typed source by enumerating it through the non-generic Count extension.
        /// </summary>
        public override int Count => ((IEnumerable)_ItemsSource).Count();

        public SelectCompetitionSectionListAdapter(Context context) : base(context)
        {
        }

        public SelectCompetitionSectionListAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(
            context, bindingContext)
        {
        }

        /// <summary>
        /// Expanding a section sets its IsCollapsed to true; collapsing sets it to false.
        /// </summary>
        public override void OnGroupExpanded(int groupPosition)
        {
            var item = this.ItemsSource.ElementAt(groupPosition);
            item.IsCollapsed = true;
        }

        public override void OnGroupCollapsed(int groupPosition)
        {
            var item = this.ItemsSource.ElementAt(groupPosition);
            item.IsCollapsed = false;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            var item = this.ItemsSource.ElementAt(groupPosition);

            return item.Items.Count;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return base.GetChild(groupPosition, childPosition);
        }

        public override Android.Views.View GetGroupView(int groupPosition, bool isExpanded, View convertView,
            ViewGroup parent)
        {
            var source = GetRawGroup(groupPosition);
            return GetBindableView(convertView, source, parent, GroupTemplateId);
        }

        public override Android.Views.View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView,
            ViewGroup parent)
        {
            var source = GetRawItem(groupPosition, childPosition);
            // Every child uses ItemTemplateId; there is no per-type template choice here.
            var templateId = ItemTemplateId;

            return GetBindableView(convertView, source, parent, templateId);
        }

        public override object GetRawGroup(int groupPosition)
        {
            return this.ItemsSource.ElementAt(groupPosition);
        }

        public override object GetRawItem(int groupPosition, int position)
        {
            var item = this.ItemsSource.ElementAt(groupPosition);
            return item.Items[position];
        }
        
        /// <summary>
        /// Reuses the convert view only when its Tag holds an item view with the same TemplateId.
        /// Otherwise it creates and tags a new one, then always rebinds the data context.
        /// </summary>
        protected override Android.Views.View GetBindableView(Android.Views.View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            IMvxListItemView itemView = null;
            var convertItemView = convertView?.Tag as IMvxListItemView;

            if (convertView != null
                && convertItemView.TemplateId == templateId)
            {
                itemView = convertItemView;
            }

            if (itemView == null)
            {
                itemView = CreateBindableView(dataContext, parent, templateId);
                itemView.Content.Tag = (Java.Lang.Object)itemView;
            }

            BindBindableView(dataContext, itemView);

            return itemView.Content;
        }

        /// <summary>
        /// Only section view models get the section cell; child items go to the base
        /// MvxExpandableListAdapter cell.
        /// </summary>
        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            if (dataContext is CompletitionSectionViewModel)
            {
                return new SelectCompletitionSectionListViewItem(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }
            return base.CreateBindableView(dataContext, parent, templateId);
        }
    }
}
