/*
 * Backs the summary card of one activity: the constructor takes the FIFAActivityInfoModel directly
 * and copies the team names, team images, competition name and a formatted deadline into bindable
 * properties. GoActivityDetailCommand passes the same model instance, unchanged, to
 * FIFAActivityDetailViewModel through the navigation service, where Initialize maps it again.
 */
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels
{
	public class FIFAActivityViewModel:BaseViewModel
	{
		#region Command
		public IMvxCommand GoActivityDetailCommand { get; set; }
		#endregion
		#region Data Source
		#endregion
		#region Field
		private readonly IDialogService _DialogService;
		private readonly INetworkResetService _ResetService;
		private readonly IMvxNavigationService _NavigationSerivce;
		private string _CompetitionName;
		private string _HomeTeam;
		private string _HomeTeamImage;
		private string _AwayTeam;
		private string _AwayTeamImage;
		private string _EndTime;
		#endregion
		#region Delegate and Event

		#endregion
		#region Property
		/// <summary>
		/// Kept so the detail screen receives the whole model, not only the fields copied for
		/// display.
		/// </summary>
		FIFAActivityInfoModel _ActivityParameter { get; set; }
		#endregion
		#region Constructor
		/// <summary>
		/// parameter must not be null, since its fields are read here; it arrives as a constructor
		/// argument rather than through Initialize.
		/// </summary>
		public FIFAActivityViewModel(FIFAActivityInfoModel parameter,IDialogService dialogService,IMvxNavigationService navigationSerivce,INetworkResetService resetService)
		{
			_DialogService = dialogService;
			_ResetService = resetService;
			_ActivityParameter = parameter;
            _NavigationSerivce = navigationSerivce;
			GoActivityDetailCommand = new MvxCommand(ExecuteGoActivityDetailCommand);
            HomeTeam=parameter.HomeName;
			AwayTeam=parameter.AwayName;
			HomeTeamImage=parameter.HomeImage;
			AwayTeamImage=parameter.AwayImage;
			CompetitionName=parameter.CompetitionName;
			// EndTime holds the finished label, prefix included, not the raw time; code needing
			// the bare value should read _ActivityParameter.EndTime.
			EndTime=$"活动截止时间:{parameter.EndTime}";
		}

        #endregion


        #region Lifecycle
        #endregion
        #region Public
        #endregion
        #region Command Methods
        private void ExecuteGoActivityDetailCommand()
        {
			_NavigationSerivce.Navigate<FIFAActivityDetailViewModel, FIFAActivityInfoModel>(_ActivityParameter);
		}
        #endregion
        #region Func Methods

		#endregion

		#region Property 
		public string CompetitionName
		{
			get { return _CompetitionName; }
			set { SetProperty(ref _CompetitionName, value); }
		}
		public string HomeTeam
		{
			get { return _HomeTeam; }
			set { SetProperty(ref _HomeTeam, value); }
		}
		public string HomeTeamImage
		{
			get { return _HomeTeamImage; }
			set { SetProperty(ref _HomeTeamImage, value); }
		}
		public string AwayTeam
		{
			get { return _AwayTeam; }
			set { SetProperty(ref _AwayTeam, value); }
		}

		public string AwayTeamImage
		{
			get { return _AwayTeamImage; }
			set { SetProperty(ref _AwayTeamImage, value); }
		}
		public string EndTime
		{
			get { return _EndTime; }
			set { SetProperty(ref _EndTime, value); }
		}
		#endregion

	}
}
