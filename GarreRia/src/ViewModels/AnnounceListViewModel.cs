/*
 * Loads the contest announcements and turns an HTML table into a list of dated announcements for
 * binding. The load command asks the network service for the raw page and splits it into <td>
 * cells. It reads the cells in groups of three and builds one model per group from the second and
 * third cells. It then switches the status flags inherited from the base view model to normal,
 * empty, maintain or error, depending on whether the request returned text and whether parsing
 * succeeded.
 */
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
    public class AnnounceListViewModel : BaseViewModelWithStatus
    {
        /// <summary>
        /// Sends the request objects; an empty or null string back is treated as a failed request.
        /// </summary>
        private readonly INetworkResetService _ResetService;

        /// <summary>
        /// Backing field for Items; it is replaced as a whole list on each load, never edited in
        /// place.
        /// </summary>
        private List<AnnounceModel> _Items;


        public IMvxCommand LoadDataCommand { get; set; }

        public AnnounceListViewModel(INetworkResetService resetService)
        {
            Title = "赛事公告";
            _ResetService = resetService;

            LoadDataCommand = new MvxAsyncCommand(ExecuteLoadDataCommand);
        }

        /// <summary>
        /// 执行加载数据命令
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteLoadDataCommand()
        {
            // Stops a second load from starting while a request is still in flight.
            if (IsBusy)
                return;

            GetAnnouncesMethod method = new GetAnnouncesMethod();
            IsInLoadingStatus = IsBusy = true;
            string result = await _ResetService.Execute(method);
            IsInLoadingStatus = IsBusy = false;
            if (!string.IsNullOrEmpty(result))
            {
                try
                {
                    // Line breaks are removed before matching so that a cell spread over several
                    // lines still appears as one match.
                    result = result.Replace("\r\n", "");
                    result = result.Replace("\n", "");
                    // The lazy .*? makes each match stop at the nearest closing tag, so every cell
                    // is its own match.
                    MatchCollection mc = Regex.Matches(result, @"<td.*?>.*?</td>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    List<AnnounceModel> announceModelList = new List<AnnounceModel>();
                    int index = 0;
                    // Each pass uses three cells. If the cell count is not a multiple of three,
                    // the indexer throws and the catch below sets the maintain status.
                    while (index < mc.Count)
                    {
                        Match match = mc[index++];
                        var dataMatch = mc[index++];
                        var announceMatch = mc[index++];

                        string dateString = dataMatch.Value;
                        // Removes the opening tag: for "<td class=x>abc</td>", everything up to
                        // and including the first '>' is dropped, leaving "abc</td>".
                        dateString = dateString.Substring(dateString.IndexOf('>') + 1);
                        // Removes the last five characters, which are the length of "</td>", so
                        // "abc</td>" becomes "abc".
                        dateString = dateString.Substring(0, dateString.Length - 5);
                      
                        string announceString = announceMatch.Value;
                        announceString = announceString.Substring(announceString.IndexOf('>') + 1);
                        announceString = announceString.Substring(0, announceString.Length - 5);

                        announceModelList.Add(new AnnounceModel
                        {
                            Time = string.Format("日期:{0}", dateString),
                            Content = string.Format("公告:{0}", announceString)
                        });
                    }

                    Items = announceModelList;
                    // An answer that parses but has no cells gives an empty list, which shows the
                    // empty state rather than the normal state.
                    if (Items.Count > 0)
                    {
                        IsInNormalStatus = true;
                    }
                    else
                    {
                        IsInEmptyStatus = true;
                    }
                }
                catch (Exception e)
                {
                    IsInMaintainStatus = true;
                    Mvx.Trace("GetAnnouncesMethod: Error" + e.StackTrace);
                }
            }
            else
            {
                // A null or empty response from the network service lands here.
                IsInErrorStatus = true;
            }
        }

        public List<AnnounceModel> Items
        {
            get { return _Items; }
            set { this.SetProperty(ref _Items, value); }
        }
    }
}
