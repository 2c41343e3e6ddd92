/*
 * Groups the event view models of one competition under a section title for a list section.
 * Setting CompetitionModel, or calling SetCompetitionModel, rebuilds the whole list: each event
 * whose IsSpeacil is false becomes a GenericEventViewModel made by EventDelegate.SportViewModel,
 * and their count feeds TotalEventCount and SectionTitle. UpdateCompetitionModel instead merges a
 * newer model into the existing list, refreshing view models whose event still matches, appending
 * new ones and removing those whose event is gone. EventDelegate and SportModel are dereferenced
 * by both paths, so they must be assigned before a model is given.
 */
using System.Collections.Generic;
using GarreRia.Models;
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels
{
    public class GenericCompetitionViewModel:MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Backing field shared by both build paths; UpdateCompetitionModel writes it directly,
        /// bypassing the property's change check.
        /// </summary>
        protected CompetitionModel _CompetitionModel;
        public IOddsUpdater OddsUpdater { get; set; }
        public IGenericSportViewModelDelegate EventDelegate {get;set;}
        public GenericSportModel SportModel { get; set; }
        public CompetitionModel CompetitionModel 
        {
            
            get => _CompetitionModel;
            set
            {
                // Assigning the same model again is ignored, so nothing is rebuilt; use
                // UpdateCompetitionModel to refresh with an existing instance.
                if(_CompetitionModel != value)
                {
                    SetCompetitionModel(value);
                }
            }
        }
        string _SectionTitle;
        public string SectionTitle { 
            get => _SectionTitle;
            set
            {
                _SectionTitle = value;
                RaisePropertyChanged(()=>SectionTitle);
            }
        }

        /// <summary>
        /// Sections start collapsed; the flag is only stored and announced here.
        /// </summary>
        bool _IsCollapsed = true;
        public bool IsCollapsed {
            get => _IsCollapsed;
            set
            {
                _IsCollapsed = value;
                RaisePropertyChanged(() => IsCollapsed);
            }
        }
        /// <summary>
        /// Raises no change notification; views see the count through SectionTitle, which is
        /// rebuilt whenever this is set.
        /// </summary>
        public int TotalEventCount { get; set; }
        MvxObservableCollection<GenericEventViewModel> _EventViewModels;
        
        public MvxObservableCollection<GenericEventViewModel> EventViewModels {
            get => _EventViewModels;
            set
            {
                _EventViewModels = value;
                RaisePropertyChanged(() => EventViewModels);
            }
        }

        public virtual void SetCompetitionModel(CompetitionModel model)
        {
            _CompetitionModel = model;
            
            int totalCount = 0;
            var oddsViewModels = new List<GenericEventViewModel>();
            // Events with IsSpeacil set get no view model and are left out of the count.
            foreach (var item in _CompetitionModel.AllEvents)
            {
                if(!item.IsSpeacil)
                {
                    GenericEventViewModel viewModel = EventDelegate.SportViewModel(SportModel, item);
                    oddsViewModels.Add(viewModel);
                    totalCount ++;
                }
            }
            TotalEventCount = totalCount;
            // For a sport named "A", a competition named "B" and 3 listed events, the title reads
            // "A•B•3场".
            SectionTitle = string.Format("{0}•{1}•{2}场",SportModel.Name,
                        _CompetitionModel.Name, TotalEventCount);

            // A new collection replaces the old one, so bindings receive a single property change
            // instead of one per item.
            EventViewModels = new MvxObservableCollection<GenericEventViewModel>(oddsViewModels);
        }

        public virtual void UpdateEventViewModels()
        {
            // The list is null until SetCompetitionModel has run once.
            if(_EventViewModels == null)
            {
                return;
            }
            foreach (var item in _EventViewModels)
            {
                item.Update();
            }
        }
        
        public virtual void UpdateCompetitionModel(CompetitionModel model)
        {
            // Needs _EventViewModels already built by SetCompetitionModel, since the loops below
            // enumerate it without a null check.
            _CompetitionModel = model;
            //UpdateEventModel
            var needRemoveItems = new List<GenericEventViewModel>();
            var needAppendViewModles = new List<GenericEventViewModel>();
            foreach (var item in _CompetitionModel.AllEvents)
            {
                if(!item.IsSpeacil)
                {
                    var needAppend = false;
                    foreach (var viewModel in _EventViewModels)
                    {
                        // Events are matched to view models with ==; a match is refreshed in place
                        // and marks the event as already shown.
                        if(viewModel.EventModel == item)
                        {
                            needAppend = true;
                            viewModel.UpdateEventModel(item);
                        }
                    }
                    //not find current mode
                    if(!needAppend)
                    {
                        GenericEventViewModel viewModel = EventDelegate.SportViewModel(SportModel, item);
                        needAppendViewModles.Add(viewModel);
                    }
                }
            }


            //remove deleted mode
            foreach (var viewModel in _EventViewModels)
            {
                var found = false;
                // This scan covers all events, special ones included, so a view model stays as
                // long as its event is still in AllEvents.
                foreach (var eventItem in _CompetitionModel.AllEvents)
                {
                    if(viewModel.EventModel == eventItem)
                    {
                        found = true;
                        break;
                    }
                }
                if(!found)
                {
                    needRemoveItems.Add(viewModel);
                }
            }

            // Removals run before appends; the new view models are never in needRemoveItems
            // because they were not in the list when it was scanned.
            EventViewModels.RemoveItems(needRemoveItems);
            EventViewModels.AddRange(needAppendViewModles);

            // Counts every event in AllEvents, special ones included, whereas SetCompetitionModel
            // counts only those it lists.
            TotalEventCount = _CompetitionModel.AllEvents.Count;
            SectionTitle = string.Format("{0}•{1}•{2}场", SportModel.Name,
                        _CompetitionModel.Name, TotalEventCount);
        }


    }
}
