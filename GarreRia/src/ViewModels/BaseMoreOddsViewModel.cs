/*
 * Turns a match's odds nodes into a flat collection of per-market child view models and keeps that
 * collection refreshed. FlattenMapLoadOdds builds it, using CreateMoreOddsViewModel to pick a
 * subclass by bet type and CHNameOfOddsBetType for each display name. It also hands every child
 * the OddsUpdater and MarketDelegate held at that moment, so those should be set before loading.
 * FlattenMapUpdateOdds later walks the held collection and reassigns odds models. Bound views
 * learn of changes through the ViewModels setter, which raises a notification when the whole
 * collection is replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace GarreRia.ViewModels
{
    public class BaseMoreOddsViewModel : BaseViewModelWithToolbar
    {
        /// <summary>
        /// Backing field; writing it directly skips the change notification that the ViewModels
        /// setter raises.
        /// </summary>
        protected MvxObservableCollection<MoreOddsViewModel> _ViewModels;
        public IOddsUpdater OddsUpdater { get; set; }
        public IMoreOddsAllMarketDelegate MarketDelegate { get; set; }
        public MvxObservableCollection<MoreOddsViewModel> ViewModels
        {
            get
            {
                return _ViewModels;
            }
            set
            {
                _ViewModels = value;
                RaisePropertyChanged(() => ViewModels);
            }
        }

        public BaseMoreOddsViewModel( IDataService dataService, INetworkResetService resetService )
            : base( dataService, resetService)
        {

        }

        /// <summary>
        /// If oddsItems is null or empty, the existing collection is kept. Nodes whose bet type has
        /// no view model class are skipped. The collection is assigned only after the loop, so any
        /// exception, such as from a node with a null OddsModel or EventModel, leaves the previous
        /// ViewModels in place and only traces the stack.
        /// </summary>
        public void FlattenMapLoadOdds(string homeTeam, string awayTeam, List<OddsNode> oddsItems)
        {
            try
            {
                List<MoreOddsViewModel> viewModels = new List<MoreOddsViewModel>();
                if (oddsItems != null && oddsItems.Count > 0)
                {
                    foreach(OddsNode node in oddsItems)
                    {

                        MoreOddsViewModel viewModel = CreateMoreOddsViewModel(node.OddsModel.BetType);
                        if (viewModel != null)
                        {
                            viewModel.Title = node.OddsModel.RuleName;
                            viewModel.HomeTeam = homeTeam;
                            viewModel.AwayTeam = awayTeam;
                            // Only rules whose name contains "角球" get a score line, built from the
                            // event's home and away values; for example, 3 and 5 give "当前总数: 3-5".
                            if (node.OddsModel.RuleName.Contains("角球"))
                            {
                                viewModel.Score = String.Format("当前总数: {0}-{1}", node.EventModel.HomeScore, node.EventModel.AwayScore);
                            }
                            // These are references copied at build time, so later changes to this
                            // parent's properties do not reach children that already exist.
                            viewModel.OddsUpdater = this.OddsUpdater;
                            viewModel.MarketDelegate = this.MarketDelegate;
                            viewModel.Name = CHNameOfOddsBetType(node.OddsModel.BetType);
                            viewModel.OddsModel = node.OddsModel;
                            viewModels.Add(viewModel);
                        }
                    }

                    ViewModels = new MvxObservableCollection<MoreOddsViewModel>(viewModels);
                }
            }
            catch (Exception e)
            {

                Mvx.Trace(e.StackTrace);
            }
        }

        /// <summary>
        /// Null input clears the list to an empty collection, while a list arriving before any load
        /// is ignored. Each update is compared against every held view model, so the cost grows
        /// with both counts.
        /// </summary>
        public void FlattenMapUpdateOdds(List<OddsModel> oddsItems)
        {
            if (oddsItems == null)
            {
                ViewModels = new MvxObservableCollection<MoreOddsViewModel>();
                return;
            }
            if (ViewModels == null)
            {
                return;
            }
            foreach (OddsModel updateModel in oddsItems)
            {
                foreach (MoreOddsViewModel viewModel in ViewModels)
                {
                    // The match is by reference identity, not by value, so only a view model
                    // already holding this exact instance is touched; the break stops at the first
                    // match.
                    if ((object)viewModel.OddsModel == (object)updateModel)
                    {
                        viewModel.OddsModel = updateModel;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for any bet type without a case here, such as OddsBetSetBetting or
        /// OddsBetOutright, which the load loop treats as a skip.
        /// </summary>
        protected MoreOddsViewModel CreateMoreOddsViewModel(OddsBetType betType)
        {
            MoreOddsViewModel model = null;
            switch (betType)
            {
                case OddsBetType.OddsBet1x2:
                    model = new Odds1x2ViewModel();
                    break;
                case OddsBetType.OddsBetMoneyLine:
                    model = new MoneyLineOddsViewModel();
                    break;
                case OddsBetType.OddsBetHandicap:
                    model = new HandicapOddsViewModel();
                    break;
                case OddsBetType.OddsBetOverUnder:
                    model = new OverUnderOddsViewModel();
                    break;
                case OddsBetType.OddsBetOddEven:
                    model = new OddEvenOddsViewModel();
                    break;
                case OddsBetType.OddsBetTotalGoal:
                    model = new TotalGoalOddsViewModel();
                    break;
                case OddsBetType.OddsBetCorrectScore:
                    model = new CorrectScoreOddsViewModel();
                    break;
                case OddsBetType.OddsBetHalfAndFullTime:
                    model = new HalfAndFullTimeOddsViewModel();
                    break;
                case OddsBetType.OddsBetFirstScoreTeam:
                    model = new ScoreTeamOddsViewModel();
                    break;
                case OddsBetType.OddsBetProposition:
                    model = new PropositionOddsViewModel();
                    break;
            }
            return model;
        }

        /// <summary>
        /// Maps a bet type to its Chinese display label, and any type without a case falls through
        /// to "未知". It also labels some types, such as OddsBetLastScorePlayer, for which
        /// CreateMoreOddsViewModel builds no view model.
        /// </summary>
        static public string CHNameOfOddsBetType(OddsBetType betType)
        {
            switch (betType)
            {
                case OddsBetType.OddsBet1x2:
                    return "1x2";
                case OddsBetType.OddsBetMoneyLine:
                    return "独赢盘";
                case OddsBetType.OddsBetHandicap:
                    return "让球";
                case OddsBetType.OddsBetOverUnder:
                    return "大小球";
                case OddsBetType.OddsBetCorrectScore:
                    return "波胆";
                case OddsBetType.OddsBetSetBetting:
                    return "盘数波胆";
                case OddsBetType.OddsBetTotalGoal:
                    return "总入球数";
                case OddsBetType.OddsBetOddEven:
                    return "入球数单双";
                case OddsBetType.OddsBetHalfAndFullTime:
                    return "半全场";
                case OddsBetType.OddsBetFirstScoreTeam:
                    return "最先进球球队";
                case OddsBetType.OddsBetLastScoreTeam:
                    return "最后进球球队";
                case OddsBetType.OddsBetFirstScorePlayer:
                    return "最先进球球员";
                case OddsBetType.OddsBetLastScorePlayer:
                    return "最后进球球员";
                case OddsBetType.OddsBetOutright:
                    return "冠军";
            }
            return "未知";
        }

    }
}
