/*
 * Holds app-wide session state in memory: the sport selection, user and session values, deposit
 * data and a match-id mapping, all exposed as plain get/set properties. User information and the
 * fastest-URL cache are also written to fixed-name files through the injected IFileService as
 * JSON, using Newtonsoft. The disk helpers return an empty string, or do nothing, when a file is
 * absent. The user-info and URL-cache methods catch disk and JSON errors and trace them with
 * Mvx.Trace instead of throwing. The collection methods edit UserInfo.CollectionList in memory and
 * then persist the whole user record, so UserInfo must be loaded or set before they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarreRia.Models;
using GarreRia.Methods;
using Newtonsoft.Json;
using MvvmCross.Platform;

namespace GarreRia.Services
{
    /// <summary>
    /// Persisted record of the last chosen URL and the time it was measured; LoadBestUrlCacheData
    /// honours it for less than 10 minutes after BestSpeedDate.
    /// </summary>
    public class UrlCacheData
    {
        public string BestUrl { get; set; }
        // 最快地址测速时间
        public DateTime BestSpeedDate { get; set; }
    }

    public class DataService:IDataService
    {
        private readonly IFileService _FileService;
        /// <summary>
        /// Every disk read, write, existence check and delete in this class goes through this file
        /// service.
        /// </summary>
        public DataService(IFileService fileService)
        {
            _FileService = fileService;
        }

        //体育项目相关
        private int _SportId;
        private string _SportName;
        private long _SecondTimeZone;
        private int _MoreBetSportId;
        private string _Version = string.Empty;//程序版本
        private GenericEventModel _MoreBetEventModel;
        // 世界杯活动=>基础数据相关
        private FIFAActivityInfoModel _ActivityInfoModel;
        private bool _MoreBetIsInParlay;
        private bool _MoreBetIsInPlay;
        /// <summary>
        /// Both names below are passed unchanged to IFileService as file keys, so renaming them
        /// orphans data already saved under the old names.
        /// </summary>
        private readonly string _UserInformationFileName = "UserInformation";
        private readonly string _UrlCacheDataFileName = "UrlCacheData";

        //用户相关
        private string _Token;
        private string _UserName;
        private string _VersionName;            //页面展示的版本名，例如：1.2.1
        private string _VersionCode;            //内部作为判断的版本代号，例如：121
        private string _PackageName;            //安装包名字
        private UserInformation _UserInfo;      //用户信息
        private bool _IsUnCompletedOrder;       //是否有未完成订单
        private UrlSchemaCommand _SchemaCommand;     //自定义Url协议命令
        private UpdateVersionModel _VersionData;     //热更新数据
        private string _QueryToken;
        private DepositReponse _TopSpeedPayData;      //极速入款支付数据
        private string _RealName;
        private string _Phone;
        //存款地址相关
        private bool _IsDepositEnable;            //是否启用入款，没有账号设为不可用，后台API无权限不可用
        private List<DepositModel> _DepositDataList;
        public string _Email;
        //站内信详情
        private ViewOutboxMessageResponse _OutBoxMessageDetail;

        private List<SportMenuInfoModel> _TodayMenuItems;

        private int _ActivityHomeScore;//世界杯活动主队分数

        private int _ActivityAwayScore;//世界杯活动客队分数

        /// <summary>
        /// Stays null until SetSportraderMatchesDict is called, and GetSportraderMatchId treats
        /// that null as having no mapping.
        /// </summary>
        private Dictionary<string, SportraderMatch> _SportraderMatchesDict;//转换数据源由主训的Id到Statistic的Id

        /// <summary>
        /// Loaded from disk at most once by LoadBestUrlCacheData and then reused;
        /// SaveBestUrlCacheData updates this same instance, so later loads see the new value
        /// without reading the file.
        /// </summary>
        private UrlCacheData _CacheData;

        #region 体育项目相关属性
        public int SportId
        {
            get { return _SportId; }
            set { _SportId = value; }
        }

        public string SportName
        {
            get { return _SportName; }
            set { _SportName = value; }
        }

        public long SecondTimeZone
        {
            get { return _SecondTimeZone; }
            set { _SecondTimeZone = value; }
        }

        public int MoreBetSportId
        {
            get { return _MoreBetSportId; }
            set { _MoreBetSportId = value; }
        }

        public GenericEventModel MoreBetEventModel
        {
            get { return _MoreBetEventModel; }
            set { _MoreBetEventModel = value; }
        }

        public FIFAActivityInfoModel ActivityInfoModel
        {
            get { return _ActivityInfoModel; }
            set { _ActivityInfoModel = value; }
        }

        public bool MoreBetIsInParlay
        {
            get { return _MoreBetIsInParlay; }
            set { _MoreBetIsInParlay = value; }
        }

        public bool MoreBetIsInPlay
        {
            get { return _MoreBetIsInPlay; }
            set { _MoreBetIsInPlay = value; }
        }
        #endregion
        #region 用户相关常量
        public string Token
        {
            get { return _Token; }
            set { _Token = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        public string VersionName
        {
            get { return _VersionName; }
            set { _VersionName = value; }
        }

        public string VersionCode
        {
            get { return _VersionCode; }
            set { _VersionCode = value; }
        }

        public string PackageName
        {
            get { return _PackageName; }
            set { _PackageName = value; }
        }

        public UserInformation UserInfo
        {
            get { return _UserInfo; }
            set { _UserInfo = value; }
        }

        public bool IsUnCompletedOrder
        {
            get { return _IsUnCompletedOrder; }
            set { _IsUnCompletedOrder = value; }
        }

        public UrlSchemaCommand SchemaCommand
        {
            get { return _SchemaCommand; }
            set { _SchemaCommand = value; }
        }

        public UpdateVersionModel VersionData
        {
            get { return _VersionData; }
            set { _VersionData = value; }
        }

        public string QueryToken
        {
            get { return _QueryToken; }
            set { _QueryToken = value; }
        }

        public DepositReponse TopSpeedPayData
        {
            get { return _TopSpeedPayData; }
            set { _TopSpeedPayData = value; }
        }

        public string RealName
        {
            get { return _RealName; }
            set { _RealName = value;}
        }

        public string Phone
        {
            get { return _Phone; }
            set { _Phone = value;}
        }

        public bool IsDepositEnable
        {
            get { return _IsDepositEnable; }
            set { _IsDepositEnable = value; }
        }

        public List<DepositModel> DepositDataList
        {
            get { return _DepositDataList; }
            set { _DepositDataList = value; }
        }

        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        public ViewOutboxMessageResponse OutBoxMessageDetail
        {
            get { return _OutBoxMessageDetail; }
            set { _OutBoxMessageDetail = value; }
        }

        public List<SportMenuInfoModel> TodayMenuItems
        {
            get
            {
                return _TodayMenuItems;
            }
            set
            {
                _TodayMenuItems = value;
            }
        }

        public int ActivityHomeScore
        {
            get { return _ActivityHomeScore; }
            set { _ActivityHomeScore = value; }
        }

        public int ActivityAwayScore
        {
            get { return _ActivityAwayScore; }
            set { _ActivityAwayScore = value; }
        }

        /// <summary>
        /// Returns an empty string both when no mapping has been set and when the id is not a key;
        /// otherwise it returns the entry's StatisticsMatchId. A null id makes
        /// Dictionary.ContainsKey throw ArgumentNullException.
        /// </summary>
        public string GetSportraderMatchId(string id)
        {
            if (_SportraderMatchesDict == null)
            {
                return string.Empty;
            }
            if (!_SportraderMatchesDict.ContainsKey(id))
            {
                return string.Empty;
            }
            return _SportraderMatchesDict[id].StatisticsMatchId;
        }

        /// <summary>
        /// Stores the caller's dictionary reference rather than a copy, so later changes the caller
        /// makes to it are visible to lookups.
        /// </summary>
        public void SetSportraderMatchesDict(Dictionary<string, SportraderMatch> dict)
        {
            _SportraderMatchesDict = dict;
        }
        #endregion

        #region 操作用户信息
        /// <summary>
        /// A missing file reaches the deserializer as an empty string. If reading or parsing
        /// throws, the exception is only traced and UserInfo keeps whatever value it had before.
        /// </summary>
        public async Task LoadUserInformation()
        {
            try
            {
                string result = await LoadDataFormDisk(_UserInformationFileName);
                UserInfo = JsonConvert.DeserializeObject<UserInformation>(result);
            }
            catch (Exception e)
            {
                Mvx.Trace("LoadUserInformation error:",e.Message);
            }
        }

        /// <summary>
        /// Serializes the whole current UserInfo. A null UserInfo is written as the JSON literal
        /// null, which loads back as null.
        /// </summary>
        public async Task SaveUserInformation()
        {
            try
            {
                string userInfo = JsonConvert.SerializeObject(_UserInfo);
                await SaveDataToDisk(userInfo, _UserInformationFileName);
            }
            catch (Exception e)
            {
                Mvx.Trace("SaveUserInformation error:", e.Message);
            }
        }

        /// <summary>
        /// Memory is cleared before the file is deleted, so if the delete fails UserInfo is still
        /// null for this session, while the file survives to the next load.
        /// </summary>
        public async Task ClearUserInfomation()
        {
            try
            {
                this.UserInfo = null;
                await ClearDataFromDisk(_UserInformationFileName);
            }
            catch (Exception e)
            {
                Mvx.Trace("ClearUserInfomation error:", e.Message);
            }
        }
        #endregion

        #region 加载数据 清除数据 保存数据
        /// <summary>
        /// A missing file yields an empty string rather than an exception, but read errors
        /// propagate to the caller, which is why the load methods wrap this in try/catch.
        /// </summary>
        public async Task<string> LoadDataFormDisk(string fileName)
        {
            if(! await _FileService.ExistsAsync(fileName))
            {
                return string.Empty;
            }
            return await _FileService.ReadTextAsync(fileName);
        }

        /// <summary>
        /// Does nothing when the file is absent; delete errors propagate to the caller.
        /// </summary>
        public async Task ClearDataFromDisk(string fileName)
        {
            if(! await _FileService.ExistsAsync(fileName))
            {
                return;
            }
            await _FileService.DeleteAsync(fileName);
        }

        /// <summary>
        /// Write failures are traced and swallowed here, so the callers' catch blocks only ever see
        /// serialization errors, and callers cannot tell whether the write succeeded.
        /// </summary>
        public async Task SaveDataToDisk(string data, string fileName)
        {
            try
            {
                await _FileService.WriteTextAsync(fileName, data);
            }
            catch (Exception e)
            {
                Mvx.Trace("SaveUserData error:", e.Message);
            }
        }
        #endregion

        /// <summary>
        /// Returns the cached URL only while it is fresh, and an empty string otherwise, which
        /// signals that a new speed test is needed. For example, with a URL saved at 12:00, a call
        /// at 12:09 returns it, while a call at 12:10 gives 10 minutes and returns an empty string.
        /// </summary>
        public async Task<string> LoadBestUrlCacheData()
        {
            if (_CacheData == null)
            {
                try
                {
                    string cache = await LoadDataFormDisk(_UrlCacheDataFileName);
                    _CacheData = JsonConvert.DeserializeObject<UrlCacheData>(cache);
                }
                catch (Exception e)
                {
                    Mvx.Trace("LoadCacheSystemData error:", e.Message);
                }

                // Covers a missing file, an empty or unparsable file, and a JSON null. The
                // placeholder is dated three days back so that the age check below treats it as
                // expired and returns empty.
                if (_CacheData == null)
                {
                    _CacheData = new UrlCacheData { BestUrl = string.Empty, BestSpeedDate = DateTime.Now.AddDays(-3) };
                }
            }

            TimeSpan timeDiff = DateTime.Now - _CacheData.BestSpeedDate;
            if (timeDiff.TotalMinutes >= 10)
            {
                return string.Empty;//过中缓存时间
            }
            return _CacheData.BestUrl;
        }

        /// <summary>
        /// Creates the cache object if no load has happened yet, stamps it with the current time
        /// and rewrites the whole record. This restarts the 10-minute validity window.
        /// </summary>
        public async Task SaveBestUrlCacheData(string bestUrl)
        {
            try
            {
                if (_CacheData == null)
                {
                    _CacheData = new UrlCacheData();
                }

                _CacheData.BestUrl = bestUrl;
                _CacheData.BestSpeedDate = DateTime.Now;

                string data = JsonConvert.SerializeObject(_CacheData);
                await SaveDataToDisk(data, _UrlCacheDataFileName);

            }
            catch (Exception e)
            {
                Mvx.Trace("SaveBestUrlCacheData error:", e.Message);
            }
        }

        #region 收藏旧方法
        /// <summary>
        /// Does a linear scan using ordinal string equality. UserInfo is dereferenced without a
        /// check, so it must be non-null; a null or empty list counts as not present.
        /// </summary>
        public bool IsExistInCollection(string eventId)
        {
            List<string> collections = UserInfo.CollectionList;
            if(collections == null || collections.Count <=0)
            {
                return false;
            }

            foreach (string item in collections)
            {
                if(item == eventId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Attaches a new list to UserInfo when it has none, so that the Add below lands in the
        /// persisted record. A duplicate id returns early, before anything is saved.
        /// </summary>
        public async Task AddIntoCollection(string eventId)
        {
            List<string> collections = UserInfo.CollectionList;
            if (collections == null )
            {
                collections = new List<string>();
                UserInfo.CollectionList = collections;
            }
            // IsExistInCollection reads UserInfo.CollectionList again, which by this point is the
            // same list held in collections.
            if (IsExistInCollection(eventId))
            {
                return;
            }
            collections.Add(eventId);
            await SaveUserInformation();
        }

        /// <summary>
        /// Saves only when the id was found. List.Remove deletes just the first matching entry, but
        /// AddIntoCollection never adds duplicates, so there is normally only one. A newly created
        /// empty list is not persisted unless a later save happens.
        /// </summary>
        public async Task RemoveFromCollection(string eventId)
        {
            List<string> collections = UserInfo.CollectionList;
            if(collections==null)
            {
                collections = new List<string>();
                UserInfo.CollectionList = collections;
            }
            if (IsExistInCollection(eventId))
            {
                collections.Remove(eventId);
                await SaveUserInformation();
            }
        }
        #endregion
    }
}
