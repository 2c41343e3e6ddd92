/*
 * Shared application state contract. It holds the user's information and session tokens, a
 * collection of event ids, the current and more-bets sport selections, version and update data,
 * deposit data, menu items and activity data. The user information is loaded, saved and cleared
 * asynchronously. The cached best URL is read and written asynchronously as a string. A sportrader
 * match dictionary is supplied in one call and queried by id in another.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarreRia.Methods;
using GarreRia.Models;

namespace GarreRia.Services
{
	public interface IDataService
	{
		UserInformation UserInfo { get; set; }
		Task LoadUserInformation();
		Task SaveUserInformation();
		Task ClearUserInfomation();

		/// <summary>
		/// Membership checks are synchronous, while adding and removing ids return Tasks.
		/// </summary>
		bool IsExistInCollection(string eventId);
		Task AddIntoCollection(string eventId);
		Task RemoveFromCollection(string eventId);
		int SportId { get; set; }
		string SportName { get; set; }
		long SecondTimeZone { get; set; }
		string QueryToken { get; set; }
		string Token { get; set; }

		string UserName { get; set; }
		string RealName { get; set; }
		string Phone { get; set; }
		string Email { get; set; }
		ViewOutboxMessageResponse OutBoxMessageDetail { get; set; }

		/// <summary>
		/// The MoreBet members together describe the event opened in the more-bets view.
		/// </summary>
		int MoreBetSportId { get; set; }
		GenericEventModel MoreBetEventModel { set; get; }
        bool MoreBetIsInParlay { set; get; }
        bool MoreBetIsInPlay { get; set; }

        bool IsUnCompletedOrder { get; set; }

		string PackageName { get; set; }
		string Version { get; set; }
		string VersionName { get; set; }
		string VersionCode { get; set; }
		UpdateVersionModel VersionData { get; set; }

        //推速顶址
        Task<string> LoadBestUrlCacheData();
        Task SaveBestUrlCacheData(string bestUrl);

        //cashier
        DepositReponse TopSpeedPayData { set; get; }
		bool IsDepositEnable { set; get; }
		List<DepositModel> DepositDataList { set; get; }
		List<SportMenuInfoModel> TodayMenuItems { get; set; }

        //活动相关
        FIFAActivityInfoModel ActivityInfoModel { get; set; }

        //SR Maps
        string GetSportraderMatchId(string id);
        /// <summary>
        /// Takes the whole match dictionary in one call, rather than one entry at a time.
        /// </summary>
        void SetSportraderMatchesDict(Dictionary<string, SportraderMatch> dict);

        int ActivityHomeScore { set; get; }
        int ActivityAwayScore { set; get; }
    }
}
