/*
 * Binds a total-goals market of four fixed bands, taken from the model's Groups by position and
 * bound as Odds_0_1, Odds_2_3, Odds_4_6 and Odds_7_Up. SetOddsModel formats each band's price and
 * float state. ExecuteClickOddsCommand maps cell index 0 to 3 onto the same group's OddsId for
 * MarketDelegate. The id getters index Groups on every read, so they follow whichever model was
 * stored last.
 */
using System;
using System.Linq;
using MvvmCross.Core.ViewModels;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    public class TotalGoalOddsViewModel : MoreOddsViewModel
    {
        private TotalGoalOddsModel _TotalGoalOddsModel { get; set; }

        /// <summary>
        /// Fixed height, because the layout always has exactly four price cells.
        /// </summary>
        public override int OddsCellHeight { get { return 100; } }

        /// <summary>
        /// Indexes Groups directly, so it needs at least one group in the stored model; the later
        /// id getters need two, three and four groups.
        /// </summary>
        public string Odds_0_1_Id { get { return this._TotalGoalOddsModel.Groups[0].OddsId; } }

        private string _Odds_0_1;
        public string Odds_0_1
        {
            get { return _Odds_0_1; }
            set { this.SetProperty(ref _Odds_0_1, value); }
        }
        
        private OddsFloatState _Odds_0_1_State;
        public OddsFloatState Odds_0_1_State
        {
            get { return _Odds_0_1_State; }
            set { this.SetProperty(ref _Odds_0_1_State, value); }
        }

        public string Odds_2_3_Id { get { return this._TotalGoalOddsModel.Groups[1].OddsId; } }

        private string _Odds_2_3;
        public string Odds_2_3
        {
            get { return _Odds_2_3; }
            set { this.SetProperty(ref _Odds_2_3, value); }
        }

        private OddsFloatState _Odds_2_3_State;
        public OddsFloatState Odds_2_3_State
        {
            get { return _Odds_2_3_State; }
            set { this.SetProperty(ref _Odds_2_3_State, value); }
        }

        public string Odds_4_6_Id { get { return this._TotalGoalOddsModel.Groups[2].OddsId; } }

        private string _Odds_4_6;
        public string Odds_4_6
        {
            get { return _Odds_4_6; }
            set { this.SetProperty(ref _Odds_4_6, value); }
        }

        private OddsFloatState _Odds_4_6_State;
        public OddsFloatState Odds_4_6_State
        {
            get { return _Odds_4_6_State; }
            set { this.SetProperty(ref _Odds_4_6_State, value); }
        }

        public string Odds_7_Up_Id { get { return this._TotalGoalOddsModel.Groups[3].OddsId; } }

        private string _Odds_7_Up;
        public string Odds_7_Up
        {
            get { return _Odds_7_Up; }
            set { this.SetProperty(ref _Odds_7_Up, value); }
        }

        private OddsFloatState _Odds_7_Up_State;
        public OddsFloatState Odds_7_Up_State
        {
            get { return _Odds_7_Up_State; }
            set { this.SetProperty(ref _Odds_7_Up_State, value); }
        }

        public override void SetOddsModel(OddsModel oddsModel)
        {
            // The model is stored before the count check, so even a model that is turned away
            // becomes the one the id getters read.
            _TotalGoalOddsModel = oddsModel as TotalGoalOddsModel;
            // Null or fewer than four groups leaves every displayed price and state as it was. Any
            // groups beyond the fourth are ignored.
            if (this._TotalGoalOddsModel.Groups == null ||
                this._TotalGoalOddsModel.Groups.Count < 4)
            {
                return;
            }

            // Each band uses the same position in Groups for its price, state and id, so the order
            // of Groups decides which label each price gets.
            this.Odds_0_1 = MoreOddsViewModel.FormatOdds(this._TotalGoalOddsModel.Groups[0].Odds);
            // A state is fetched only for positive odds, so a band priced at zero keeps its
            // earlier float state.
            if (_TotalGoalOddsModel.Groups[0].Odds > 0)
            {
                this.Odds_0_1_State = OddsUpdater.StateForOddsId(_TotalGoalOddsModel.Groups[0].OddsId);
            }

            this.Odds_2_3 = MoreOddsViewModel.FormatOdds(this._TotalGoalOddsModel.Groups[1].Odds);
            if (_TotalGoalOddsModel.Groups[1].Odds > 0)
            {
                this.Odds_2_3_State = OddsUpdater.StateForOddsId(_TotalGoalOddsModel.Groups[1].OddsId);
            }

            this.Odds_4_6 = MoreOddsViewModel.FormatOdds(this._TotalGoalOddsModel.Groups[2].Odds);
            if (_TotalGoalOddsModel.Groups[2].Odds > 0)
            {
                this.Odds_4_6_State = OddsUpdater.StateForOddsId(_TotalGoalOddsModel.Groups[2].OddsId);
            }

            this.Odds_7_Up = MoreOddsViewModel.FormatOdds(this._TotalGoalOddsModel.Groups[3].Odds);
            if (_TotalGoalOddsModel.Groups[3].Odds > 0)
            {
                this.Odds_7_Up_State = OddsUpdater.StateForOddsId(_TotalGoalOddsModel.Groups[3].OddsId);
            }
        }

        /// <summary>
        /// Indices 0 to 3 follow the order of Groups; any other index does nothing.
        /// </summary>
        public override void ExecuteClickOddsCommand(int oddsIndex)
        {
            if (oddsIndex == 0)
            {
                MarketDelegate.DidClickOdds(this.Odds_0_1_Id);
            }
            else if (oddsIndex == 1)
            {
                MarketDelegate.DidClickOdds(this.Odds_2_3_Id);
            }
            else if (oddsIndex == 2)
            {
                MarketDelegate.DidClickOdds(this.Odds_4_6_Id);
            }
            else if (oddsIndex == 3)
            {
                MarketDelegate.DidClickOdds(this.Odds_7_Up_Id);
            }
        }
    }
}
