/*
 * Describes one sport entry of the menu as deserialised from JSON: its sport id, name, event count
 * and per-market submenu. It also carries a selection flag and a change-notifying count of "am"
 * markets, which ExtendData works out.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using MvvmCross.Core.ViewModels;

namespace GarreRia.Models
{
    public class SportMenuInfoModel : MvxNotifyPropertyChanged
    {
        bool _IsSelected;

        public bool IsSelected
        {
            get { return _IsSelected; }
            set { SetProperty(ref _IsSelected, value); }
        }

        /// <summary>
        /// JSON binds to the underscore-prefixed properties, so deserialisation raises no
        /// PropertyChanged; only assignments through SportId and SportName do.
        /// </summary>
        [JsonProperty("k")]
        public SportId _SportId { get; set; }

        public SportId SportId
        {
            get
            {
                return _SportId;
            }
            set
            {
                _SportId = value;
                RaisePropertyChanged(() => SportId);
            }
        }

        [JsonProperty("n")]
        public string _SportName { get; set; }

        public string SportName
        {
            get
            {
                return _SportName;
            }
            set
            {
                _SportName = value;
                RaisePropertyChanged(() => SportName);
            }
        }

        [JsonProperty("ec")]
        public int SportCount { get; set; }

        [JsonProperty("ml")]
        public List<SportMenuMarketModel> Markets { get; set; }

        /// <summary>
        /// Stays -1 until ExtendData runs, after which it holds 0 or the "am" market count.
        /// </summary>
        public int _AmSportCount = -1;

        public int AmSportCount
        { 
            get { return _AmSportCount; }
            set 
            { 
                _AmSportCount = value; 
                RaisePropertyChanged(() => AmSportCount); 
            }
        }

        /// <summary>
		/// 解析体育数据
        /// 当 am==null 表示直接 UI 使用了默认菜单
        /// 否则从菜单中获得 am 的总数
		/// </summary>
		public void ExtendData()
		{
            // Writes go to the field, not the AmSportCount setter, so no change notification is
            // raised here.
            if (Markets == null)
            {
                _AmSportCount = 0;
                return;
            }
                
            foreach (var item in Markets)
			{
                // The first market whose BetTypeName is "am" wins: an am market with count 12
                // followed by one with count 3 gives 12; no such market, or no list, gives 0.
                if (item.BetTypeName == "am")
				{
                        _AmSportCount = item.MarketCount;
                    return;
				}
            }
            _AmSportCount = 0;
		}
	}

	#region 子菜单
	public class SportMenuMarketModel
	{
		[JsonProperty("bt")]
		public string BetTypeName { get; set; }

		[JsonProperty("n")]
		public string MarketName { get; set; }

		[JsonProperty("ec")]
		public int MarketCount { get; set; }

	}
	#endregion
}
