/*
 * Base class for one market cell in the more-odds list. Subclasses override SetOddsModel,
 * OddsCellHeight and ExecuteClickOddsCommand, while this class supplies the shared bindable fields
 * and the price and parameter formatting. Assigning OddsModel calls SetOddsModel, so OddsUpdater
 * and MarketDelegate must already be set.
 */
using System;
using MvvmCross.Core.ViewModels;
using GarreRia.Extensions;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
	public class MoreOddsViewModel : MvxNotifyPropertyChanged
	{
        public virtual int OddsCellHeight { get { return 0; } }

        IMvxCommand _ClickOddsCommand;
        public IMvxCommand ClickOddsCommand
        {
            // Created once, on first read. The command's int parameter is the tapped price index,
            // which is passed to ExecuteClickOddsCommand.
            get { return _ClickOddsCommand ?? (_ClickOddsCommand = new MvxCommand<int>(ExecuteClickOddsCommand)); }
        }

        public IOddsUpdater OddsUpdater { get; set; }
        public IMoreOddsAllMarketDelegate MarketDelegate { get; set; }

        OddsModel _OddsModel;
		public OddsModel OddsModel
		{
			get { return _OddsModel; }
			// No change notification is raised here; subclasses raise their own for the fields
			// that SetOddsModel fills.
			set { _OddsModel = value; SetOddsModel(_OddsModel); }
		}

		bool _IsSelected;
		public bool IsSelected
		{
			get { return _IsSelected; }
			set { _IsSelected = value; RaisePropertyChanged(() => IsSelected); }
		}

		string _Name;
		public string Name
		{
			get { return _Name; }
			set { _Name = value; RaisePropertyChanged(() => Name); }
		}

		string _Title;
		public string Title
		{
			get { return _Title; }
			set { _Title = value; RaisePropertyChanged(() => Title); }
		}

		string _HomeTeam;
		public string HomeTeam
		{
			get { return _HomeTeam; }
			set { _HomeTeam = value; RaisePropertyChanged(() => HomeTeam); }
		}

		string _AwayTeam;
		public string AwayTeam
		{
			get { return _AwayTeam; }
			set { _AwayTeam = value; RaisePropertyChanged(() => AwayTeam); }
		}

		string _Score;
		public string Score
		{
			get { return _Score; }
			set { _Score = value; RaisePropertyChanged(() => Score); }
		}

        public virtual void SetOddsModel(OddsModel oddsModel)
		{
		}

		public static string FormatOdds(float odds)
		{
			if (odds.Equals(0f))
			{
				return "关闭";
			}
			else
			{
				// "F" gives two decimals in the current culture, so 2f becomes "2.00".
				return odds.ToString("F");
			}
		}

		public static string FormatOdds2(float odds)
		{
			if (odds.Equals(0f))
			{
				return string.Empty;
			}
			else
			{
				// "G" drops trailing zeros, so 1.50f becomes "1.5".
				return odds.ToString("G");
			}
		}

		/// <summary>
		/// A leading plus returns an empty string ("+0.5" gives ""), a leading minus is stripped
		/// ("-0.5" gives "0.5"), and anything else comes back unchanged.
		/// </summary>
		public static string TrimParameterSymbol(string param)
		{
			if (param.HasPrefix("+"))
			{
				return string.Empty;
			}
			else if (param.HasPrefix("-"))
			{
				return param.Substring(1);
			}
			else
			{
				return param;
			}
		}

        public virtual void ExecuteClickOddsCommand(int oddsIndex) {}
	}
}
