/*
 * Shows the About screen: it sets the page title and builds a version label once, at construction,
 * from the version name and code the data service reports.
 */
using GarreRia.Services;

namespace GarreRia.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        #region Fields

        // Services
        readonly IDataService _DataService;
        #endregion

        #region Constructor

        public string Version { get; set; }
        public AboutViewModel(IDataService dataService)
        {
            Title = "关于";
            _DataService = dataService;
            // With a version name of 1.2 and a code of 5, this gives 版本号:1.2(5); the label is not
            // rebuilt later.
            Version = string.Format("版本号:{0}({1})",  dataService.VersionName,dataService.VersionCode);
        }
        #endregion
    }
}
