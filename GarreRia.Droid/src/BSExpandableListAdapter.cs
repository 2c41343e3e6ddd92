/*
 * Supplies an Android expandable list with in-play competitions as groups and each competition's
 * EventViewModels as children. Group and child rows both go through GetBindableView. It reuses a
 * recycled view only when the view's tagged template id matches, otherwise asks CreateBindableView
 * for a cell by view model type, then sets the view model as the cell's data context. Assigning
 * ItemsSource runs ExpandAllGroupAction before notifying the list. The expand and collapse
 * callbacks write each group's IsCollapsed flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Views;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Droid.Platform;
using GarreRia.ViewModels;
using MvvmCross.Platform.Platform;
using MvvmCross.Binding.ExtensionMethods;
using System.Collections;
using MvvmCross.Platform.Core;
using GarreRia.Droid.ViewCells;

namespace GarreRia.Droid
{
	public class BSExpandableListAdapter : Android.Widget.BaseExpandableListAdapter
	{
        /// <summary>
        /// Layout template for child rows whose view model is not an InplayOtherEventViewModel;
        /// GetChildView falls back to it.
        /// </summary>
        public int ItemTemplateId { get; set; }
        /// <summary>
        /// Layout template used instead of ItemTemplateId when the child is an
        /// InplayOtherEventViewModel.
        /// </summary>
        public int OtherItemTemplateId { get; set; }
        public int GroupTemplateId { get; set; }
        /// <summary>
        /// Optional callback, run by the ItemsSource setter after a non-null source is stored and
        /// before NotifyDataSetChanged; left null, it is skipped.
        /// </summary>
        public Action ExpandAllGroupAction { get; set; }

        private IEnumerable<GenericCompetitionViewModel> _ItemsSource;
        public IEnumerable<GenericCompetitionViewModel> ItemsSource
        {
            get { return _ItemsSource; }
            set
            {
                // Comparison is by reference, so reassigning the same collection instance does
                // nothing; changes made inside that instance need their own NotifyDataSetChanged
                // call.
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

        public override int GroupCount
        {
            get
            {
                // Counts through the non-generic IEnumerable Count extension, which enumerates the
                // sequence, so every call costs a walk over the groups.
                return ((IEnumerable)_ItemsSource).Count();
            }
        }

        /// <summary>
        /// Ids are plain positions (GetGroupId returns groupPosition and GetChildId returns
        /// childPosition), so a group's id is tied to where it sits, not to which competition it
        /// holds.
        /// </summary>
        public override bool HasStableIds
        {
            get
            {
                return true;
            }
        }

        protected Context Context { get; private set; }
        protected IMvxAndroidBindingContext BindingContext { get; private set; }

        public BSExpandableListAdapter(Context context)
            : this(context, MvxAndroidBindingContextHelpers.Current())
        {
        }
        
        public BSExpandableListAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            Context = context;
            BindingContext = bindingContext;
        }

        /// <summary>
        /// Constructor the Xamarin runtime uses to wrap an existing Java peer; Context and
        /// BindingContext stay null on this path.
        /// </summary>
        protected BSExpandableListAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
           : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Expanding group n sets that view model's IsCollapsed to true, and OnGroupCollapsed sets
        /// it back to false. ElementAt walks the sequence from the start unless it is an IList.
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
            // Child count is read live from the group's EventViewModels, so it must agree with the
            // indexes GetRawItem later uses.
            return item.EventViewModels.Count;
        }

        /// <summary>
        /// Two child view types, matching the 0 and 1 returned by GetChildType; the list recycles a
        /// convert view only into a row of the same type.
        /// </summary>
        public override int ChildTypeCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Football events are type 0 and every other child is type 1. An
        /// InplayFootBallEventViewModel child gets type 0 and ItemTemplateId, while an
        /// InplayOtherEventViewModel gets type 1 and OtherItemTemplateId.
        /// </summary>
        public override int GetChildType(int groupPosition, int childPosition)
        {
            var item = GetRawItem(groupPosition, childPosition);
            if (item is InplayFootBallEventViewModel)
            {
                return 0;
            }
            return 1;
        }

        public override Android.Views.View GetGroupView(int groupPosition, bool isExpanded, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var source = GetRawGroup(groupPosition);
            return GetBindableView(convertView, source, parent, GroupTemplateId);
        }

        public override Android.Views.View GetChildView(int groupPosition, int childPosition, bool isLastChild, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var source = GetRawItem(groupPosition, childPosition);
            // Template chosen per child so that GetBindableView only reuses a convert view built
            // from the same layout.
            var templateId = this.ItemTemplateId;
            if(source is InplayOtherEventViewModel)
            {
                templateId = this.OtherItemTemplateId;
            }
            return GetBindableView(convertView, source, parent, templateId);
        }

        public virtual object GetRawItem(int groupPosition, int position)
        {
            var item = this.ItemsSource.ElementAt(groupPosition);
            return item.EventViewModels[position];
        }

        public virtual object GetRawGroup(int groupPosition)
        {
            return this.ItemsSource.ElementAt(groupPosition);
        }

        /// <summary>
        /// Reuse test: the convert view's Tag must hold an item view whose TemplateId equals the
        /// requested one. Otherwise a new cell is created and tagged.
        /// </summary>
        protected virtual Android.Views.View GetBindableView(Android.Views.View convertView, object dataContext, Android.Views.ViewGroup parent, int templateId)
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
                // Storing the item view in the content's Tag is what lets a later call find it
                // through convertView.Tag when the row is recycled.
                itemView.Content.Tag = (Java.Lang.Object)itemView;
            }

            // Binding runs for reused and new cells alike, so a recycled row shows the data of its
            // new position.
            BindBindableView(dataContext, itemView);

            return itemView.Content;
        }

        protected virtual void BindBindableView(object source, IMvxListItemView viewToUse)
        {
            (viewToUse as IMvxDataConsumer).DataContext = source;
        }

        /// <summary>
        /// Cell class is picked by data context type: a competition gets the group cell, a football
        /// event the football cell, and anything else the other-sport cell.
        /// </summary>
        protected IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
           if(dataContext is GenericCompetitionViewModel)
            {
                return new InplayOddsGroupListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }else if(dataContext is InplayFootBallEventViewModel)
            {
                return new InplayOddsListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);

            }
            else
            {
                return new InplayOtherOddsListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);

            }
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        /// <summary>
        /// GetChild and GetGroup return null; the rows are built from GetRawItem and GetRawGroup
        /// instead.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }
}
