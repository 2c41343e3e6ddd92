/*
 * Turns a correct-score market into bindable rows. On the first call, SetOddsModel reads the
 * model's Groups and builds CorrectScoreVersusOddsViewModel rows. Each row pairs a home-leading
 * score with its mirrored away score and at most one level score, and the last group is kept apart
 * as the other odds. Later calls do not rebuild: every incoming group is pushed through each row's
 * UpdateOddsModel, which matches by OddsId, and the other odds are refreshed the same way. Rows
 * copy this view model's OddsUpdater and MarketDelegate when they are built, so both must be set
 * before the first SetOddsModel.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    public class CorrectScoreOddsViewModel : MoreOddsViewModel
    {
        private CorrectScoreOddsModel _CorrectScoreOddsModel;
        public CorrectScoreOddsModel CorrectScoreOddsModel
        {
            get { return _CorrectScoreOddsModel; }
            set { _CorrectScoreOddsModel = value; }
        }

        /// <summary>
        /// Grows by 32 for each row beyond the first, so 6 rows give 135 + 32 * 5 = 295. It reads
        /// _Items directly, so it is only meaningful after SetOddsModel has built the rows.
        /// </summary>
        public override int OddsCellHeight { get { return 135 + 32 * (this._Items.Count - 1); } }

        /// <summary>
        /// The last entry of Groups. It is replaced whenever an update carries the same OddsId.
        /// </summary>
        private OddsModel _OtherOddsModel { get; set; }

        public string OtherOddsId { get { return this._OtherOddsModel.OddsId; } }

        private string _OtherOdds;
        public string OtherOdds
        {
            get { return _OtherOdds; }
            set { this.SetProperty(ref _OtherOdds, value); }
        }

        private OddsFloatState _OtherOddsState;
        public OddsFloatState OtherOddsState
        {
            get { return _OtherOddsState; }
            set { this.SetProperty(ref _OtherOddsState, value); }
        }

        private List<CorrectScoreVersusOddsViewModel> _Items;
        public List<CorrectScoreVersusOddsViewModel> Items 
        {
            get { return _Items; }
            set
            {
                _Items = value;
                this.RaisePropertyChanged(() => this.Items);
            }
        }

        public override void SetOddsModel(OddsModel oddsModel)
        {
            this._CorrectScoreOddsModel = oddsModel as CorrectScoreOddsModel;
            // Only the first call builds rows; every later call just refreshes odds, so the layout
            // is fixed by the first model's group count.
            if (this.Items == null)
            {
                int correctScoreFiled = this._CorrectScoreOddsModel.Groups.Count;
                // With no groups nothing is built and Items stays null, so the next call tries to
                // build again.
                if (correctScoreFiled == 0)
                {
                    return;
                }
                // Set 其他赔率
                _OtherOddsModel = this._CorrectScoreOddsModel.Groups[correctScoreFiled - 1];
                if (_OtherOddsModel != null)
                {
                    // FormatOdds runs for any value, but the float state is read only for positive
                    // odds, so a zero price keeps whatever state was last shown.
                    this.OtherOdds = MoreOddsViewModel.FormatOdds(this._OtherOddsModel.Odds);
                    if (_OtherOddsModel.Odds > 0)
                    {
                        this.OtherOddsState = OddsUpdater.StateForOddsId(this._OtherOddsModel.OddsId);
                    }
                }
                // From here correctScoreFiled counts only the score groups, without the other
                // odds.
                correctScoreFiled--;

                List<CorrectScoreVersusOddsViewModel> items = new List<CorrectScoreVersusOddsViewModel>();
                // Sixteen score groups mean scores up to 3 goals; any other count is treated as
                // scores up to 4. With 16 this gives 6 rows: home/away use groups 0-11 and the
                // level scores 0-0 to 3-3 use groups 12-15. With 25 it gives 10 rows: home/away
                // use 0-19 and the level scores 0-0 to 4-4 use 20-24.
                int maxShowCount = correctScoreFiled == 16 ? 3 : 4;
                int totalCount = 0;
                // i is the leading side's goals and j the trailing side's, so each pass yields one
                // row for score i - j with j < i.
                for (int i = 1; i <= maxShowCount; i++)
                {
                    for (int j = 0; j < i; j++)
                    {
                        string homeScore = String.Format("{0} - {1}", i, j);
                        string awayScore = String.Format("{0} - {1}", j, i);

                        // Home and away prices for the same score pair sit next to each other in
                        // Groups, home first, in row order.
                        OddsModel homeOddsModel = this._CorrectScoreOddsModel.Groups[2 * totalCount];
                        OddsModel awayOddsModel = this._CorrectScoreOddsModel.Groups[2 * totalCount + 1];
                        OddsModel drawOddsModel = null;
                        string drawScore = String.Empty;
                        // Only the first maxShowCount + 1 rows get a level score. Later rows keep
                        // an empty DrawScore and a null draw model.
                        if (totalCount <= maxShowCount)
                        {
                            drawScore = String.Format("{0} - {1}", totalCount, totalCount);
                            // Level scores follow the home/away pairs at the end of the score
                            // groups. With 16 groups and totalCount 2 the index is 16 - 3 + 2 - 1
                            // = 14, the 2 - 2 price.
                            drawOddsModel = this._CorrectScoreOddsModel.Groups[correctScoreFiled - maxShowCount + totalCount - 1];
                        }

                        CorrectScoreVersusOddsViewModel item = new CorrectScoreVersusOddsViewModel();
                        item.OddsUpdater = this.OddsUpdater;
                        item.MarketDelegate = this.MarketDelegate;
                        item.SetOddsModel(homeScore, homeOddsModel, drawScore, drawOddsModel, awayScore, awayOddsModel);
                        items.Add(item);

                        totalCount++;
                    }
                }
                // Assigned only once the list is complete, so bindings get one change notification
                // with all rows.
                this.Items = items;
            }
            else
            {
                // Each incoming group is offered to the other odds and to every row. Only holders
                // with a matching OddsId change, so a group shown nowhere has no effect.
                foreach (var model in this._CorrectScoreOddsModel.Groups)
                {
                    if (_OtherOddsModel != null && _OtherOddsModel.OddsId == model.OddsId)
                    {
                        _OtherOddsModel = model;
                        this.OtherOdds = MoreOddsViewModel.FormatOdds(this._OtherOddsModel.Odds);
                        if (_OtherOddsModel.Odds > 0)
                        {
                            this.OtherOddsState = OddsUpdater.StateForOddsId(this._OtherOddsModel.OddsId);
                        }
                    }
                    foreach (var itemVM in this.Items)
                    {
                        itemVM.UpdateOddsModel(model);
                    }
                }
            }
        }

        /// <summary>
        /// Only index 0, the other odds, is handled here; score cells are clicked through their own
        /// row view model.
        /// </summary>
        public override void ExecuteClickOddsCommand(int oddsIndex)
        {
            if (oddsIndex == 0)
            {
                MarketDelegate.DidClickOdds(this.OtherOddsId);
            }
        }
    }

    /// <summary>
    /// One displayed row of up to three correct-score prices: the home-leading score, the level
    /// score and the mirrored away score, each with formatted odds and a float state.
    /// </summary>
    public class CorrectScoreVersusOddsViewModel : MoreOddsViewModel
    {
        /// <summary>
        /// Kept by reference so UpdateOddsModel can match incoming groups by OddsId. The draw model
        /// is null for rows without a level score.
        /// </summary>
        private OddsModel _HomeOddsModel { get; set; }
        private OddsModel _DrawOddsModel { get; set; }
        private OddsModel _AwayOddsModel { get; set; }

        public string HomeOddsId { get { return this._HomeOddsModel.OddsId; } }

        private string _HomeScore;
        public string HomeScore
        {
            get { return _HomeScore; }
            set { this.SetProperty(ref _HomeScore, value); }
        }

        private string _HomeOdds;
        public string HomeOdds
        {
            get { return _HomeOdds; }
            set { this.SetProperty(ref _HomeOdds, value); }
        }

        private OddsFloatState _HomeOddsState;
        public OddsFloatState HomeOddsState
        {
            get { return _HomeOddsState; }
            set { this.SetProperty(ref _HomeOddsState, value); }
        }

        public string DrawOddsId { get { return this._DrawOddsModel.OddsId; } }

        private string _DrawScore;
        public string DrawScore
        {
            get { return _DrawScore; }
            set { this.SetProperty(ref _DrawScore, value); }
        }

        private string _DrawOdds;
        public string DrawOdds
        {
            get { return _DrawOdds; }
            set { this.SetProperty(ref _DrawOdds, value); }
        }

        private OddsFloatState _DrawOddsState;
        public OddsFloatState DrawOddsState
        {
            get { return _DrawOddsState; }
            set { this.SetProperty(ref _DrawOddsState, value); }
        }

        public string AwayOddsId { get { return this._AwayOddsModel.OddsId; } }

        private string _AwayScore;
        public string AwayScore
        {
            get { return _AwayScore; }
            set { this.SetProperty(ref _AwayScore, value); }
        }

        private string _AwayOdds;
        public string AwayOdds
        {
            get { return _AwayOdds; }
            set { this.SetProperty(ref _AwayOdds, value); }
        }

        private OddsFloatState _AwayOddsState;
        public OddsFloatState AwayOddsState
        {
            get { return _AwayOddsState; }
            set { this.SetProperty(ref _AwayOddsState, value); }
        }

        /// <summary>
        /// Replaces and reformats whichever slot shares the incoming OddsId. A home match ends the
        /// check; otherwise draw and away are each tested, and a group matching neither slot is
        /// dropped.
        /// </summary>
        public void UpdateOddsModel(OddsModel oddsModel)
        {
            if (_HomeOddsModel != null &&
                _HomeOddsModel.OddsId == oddsModel.OddsId)
            {
                _HomeOddsModel = oddsModel;
                this.HomeOdds = MoreOddsViewModel.FormatOdds(this._HomeOddsModel.Odds);
                // State is refreshed only for positive odds, so a zero price keeps its previous
                // float state.
                if (_HomeOddsModel.Odds > 0)
                {
                    this.HomeOddsState = OddsUpdater.StateForOddsId(_HomeOddsModel.OddsId);
                }
                
            }
            else 
            {
                if (_DrawOddsModel != null && _DrawOddsModel.OddsId == oddsModel.OddsId)
                {
                    _DrawOddsModel = oddsModel;
                    this.DrawOdds = MoreOddsViewModel.FormatOdds(this._DrawOddsModel.Odds);
                    if (_DrawOddsModel.Odds > 0)
                    {
                        this.DrawOddsState = OddsUpdater.StateForOddsId(_DrawOddsModel.OddsId);
                    }
                }
                if (_AwayOddsModel != null && _AwayOddsModel.OddsId == oddsModel.OddsId)
                {
                    _AwayOddsModel = oddsModel;
                    this.AwayOdds = MoreOddsViewModel.FormatOdds(this._AwayOddsModel.Odds);
                    if (_AwayOddsModel.Odds > 0)
                    {
                        this.AwayOddsState = OddsUpdater.StateForOddsId(_AwayOddsModel.OddsId);
                    }
                }
            }
        }
       
        /// <summary>
        /// Stores the three models first, then sets scores and odds. A null model leaves that
        /// slot's odds and state untouched, so rows without a level score keep DrawOdds unset.
        /// </summary>
        public void SetOddsModel(string homeScore, OddsModel homeOddsModel, string drawScore, OddsModel drawOddsModel, string awayScore, OddsModel awayOddsModel)
        {
            _HomeOddsModel = homeOddsModel;
            _DrawOddsModel = drawOddsModel;
            _AwayOddsModel = awayOddsModel;

            this.HomeScore = homeScore;
            this.DrawScore = drawScore;
            this.AwayScore = awayScore;
            if (_HomeOddsModel != null)
            {
                this.HomeOdds = MoreOddsViewModel.FormatOdds(this._HomeOddsModel.Odds);
                if (_HomeOddsModel.Odds > 0)
                {
                    this.HomeOddsState = OddsUpdater.StateForOddsId(_HomeOddsModel.OddsId);
                }
            }
            if (_DrawOddsModel != null)
            {
                this.DrawOdds = MoreOddsViewModel.FormatOdds(this._DrawOddsModel.Odds);
                if (_DrawOddsModel.Odds > 0)
                {
                    this.DrawOddsState = OddsUpdater.StateForOddsId(_DrawOddsModel.OddsId);
                }
            }
            if (_AwayOddsModel != null)
            {
                this.AwayOdds = MoreOddsViewModel.FormatOdds(this._AwayOddsModel.Odds);
                if (_AwayOddsModel.Odds > 0)
                {
                    this.AwayOddsState = OddsUpdater.StateForOddsId(_AwayOddsModel.OddsId);
                }
            }
        }

        /// <summary>
        /// Indices 0, 1 and 2 map to home, draw and away; any other value does nothing.
        /// </summary>
        public override void ExecuteClickOddsCommand(int oddsIndex)
        {
            if (oddsIndex == 0)
            {
                MarketDelegate.DidClickOdds(this.HomeOddsId);
            }
            else if (oddsIndex == 1)
            {
                MarketDelegate.DidClickOdds(this.DrawOddsId);
            }
            else if (oddsIndex == 2)
            {
                MarketDelegate.DidClickOdds(this.AwayOddsId);
            }
        }
    }
}
