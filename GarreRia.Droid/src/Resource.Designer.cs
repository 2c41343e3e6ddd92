#pragma warning disable 1591

namespace GarreRia.Droid
{
	/// <summary>Resource designer</summary>
	public partial class Resource
	{
		public partial class Animation
		{
			public const int RotateAnimation = 2130968576;
			public const int fade = 2130968577;
			public const int refresh_image_animation = 2130968578;
			
			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation()
			{
			}
		}
		
		public partial class Color
		{
			public const int primary_bg = 2131558400;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Drawable
		{
			public const int MarQuotaDown = 2130837504;
			public const int MarQuotaUp = 2130837505;
			public const int center_point_down = 2130837506;
			public const int center_point_normal = 2130837507;
			public const int icon = 2130837508;
			public const int parlay_menu_default = 2130837509;
			public const int sport_menu_default = 2130837510;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			public const int ALT = 2131296310;
			public const int AccountLoginButton = 2131296614;
			public const int ActivityIndicator = 2131296442;
			public const int AreaItemsSpinner = 2131296635;
			public const int ArrowImage = 2131296571;
			public const int Away1x2Odds = 2131296497;
			public const int Away1x2OddsParameter = 2131296574;
			public const int AwayAwayOdds = 2131296533;
			public const int AwayDrawOdds = 2131296524;
			public const int AwayHandicapOdds = 2131296454;
			public const int AwayHandicapParameter = 2131296578;
			public const int AwayHomeOdds = 2131296515;
			public const int AwayOddEvenOdds = 2131296592;
			public const int AwayOddEvenParameter = 2131296591;
			public const int AwayOdds = 2131296471;
			public const int AwayOverUnderOdds = 2131296451;
			public const int AwayOverUnderParameter = 2131296584;
			public const int AwayParameter = 2131296470;
			public const int BackLoginButton = 2131296612;
			public const int BackingView = 2131296564;
			public const int BankIconBack = 2131296416;
			public const int BankItemsSpinner = 2131296632;
			public const int BetResultView = 2131296710;
			public const int BettingResultView = 2131296444;
			public const int BirthdayTime = 2131296489;
			public const int BlurImageView = 2131296423;
			public const int Btn100Amount = 2131296435;
			public const int Btn200Amount = 2131296436;
			public const int Btn20Amount = 2131296433;
			public const int Btn500Amount = 2131296437;
			public const int Btn50Amount = 2131296434;
			public const int BtnAmount1 = 2131296711;
			public const int BtnAmount2 = 2131296712;
			public const int BtnAmount3 = 2131296713;
			public const int BtnAmount4 = 2131296714;
			public const int BtnAmount5 = 2131296715;
			public const int BtnCancel = 2131296413;
			public const int BtnConfirm = 2131296414;
			public const int BtnConfirmEx = 2131296706;
			public const int BtnMaxAmount = 2131296438;
			public const int BtnSelectAmount1 = 2131296500;
			public const int BtnSelectAmount2 = 2131296501;
			public const int BtnSelectAmount3 = 2131296502;
			public const int BtnSelectAmount4 = 2131296503;
			public const int BtnSelectAmount5 = 2131296504;
			public const int BtnStart = 2131296506;
			public const int CTRL = 2131296311;
			public const int CancelText = 2131296412;
			public const int CheckBoxInLiveVideo = 2131296673;
			public const int CheckBoxInLogin = 2131296607;
			public const int CheckBoxInProxy = 2131296608;
			public const int CheckBoxInRegister = 2131296611;
			public const int CheckBox_Login = 2131296716;
			public const int CheckBox_Proxy = 2131296717;
			public const int CheckBox_Register = 2131296718;
			public const int CityItemsSpinner = 2131296634;
			public const int CloseButton = 2131296595;
			public const int CloseMoreBetSecion = 2131296629;
			public const int Comment = 2131296657;
			public const int CommitButton = 2131296621;
			public const int CompetitionName = 2131296570;
			public const int ConfirmButton = 2131296685;
			public const int ContainView = 2131296426;
			public const int ContentView = 2131296425;
			public const int CopyButton = 2131296658;
			public const int CountDownLabel = 2131296719;
			public const int CountDownTime = 2131296431;
			public const int CurrentMonthButton = 2131296681;
			public const int CustomerButton = 2131296569;
			public const int DatePicker = 2131296474;
			public const int Draw1x2Odds = 2131296494;
			public const int Draw1x2OddsTip = 2131296573;
			public const int DrawAwayOdds = 2131296530;
			public const int DrawDrawOdds = 2131296521;
			public const int DrawHomeOdds = 2131296512;
			public const int DrawOdds = 2131296467;
			public const int DrawOddsTip = 2131296720;
			public const int DrawParameter = 2131296466;
			public const int ErrorMessageLabel = 2131296721;
			public const int ErrorMessageTextView = 2131296443;
			public const int ErrorStatus = 2131296707;
			public const int ExpandableListView = 2131296448;
			public const int FUNCTION = 2131296312;
			public const int FirstOdds = 2131296674;
			public const int GestureLogin = 2131296722;
			public const int GestureLoginView = 2131296613;
			public const int GestureUnLockViewGroup = 2131296505;
			public const int HandicapParameter = 2131296453;
			public const int Home1x2Odds = 2131296491;
			public const int Home1x2Parameter = 2131296572;
			public const int HomeAwayOdds = 2131296527;
			public const int HomeDrawOdds = 2131296518;
			public const int HomeHandicapOdds = 2131296452;
			public const int HomeHandicapParameter = 2131296575;
			public const int HomeHomeOdds = 2131296509;
			public const int HomeOddEvenOdds = 2131296588;
			public const int HomeOddEvenParameter = 2131296587;
			public const int HomeOdds = 2131296463;
			public const int HomeOverUnderOdds = 2131296449;
			public const int HomeOverUnderParameter = 2131296581;
			public const int HomeParameter = 2131296462;
			public const int HomeParemeter = 2131296723;
			public const int Hour24Button = 2131296684;
			public const int Hour48Button = 2131296683;
			public const int ImageOddsLock = 2131296724;
			public const int ImageSecondOddsLock = 2131296725;
			public const int ImgAsianHandicapAwayOddsLock = 2131296726;
			public const int ImgAsianHandicapAwayOddsState = 2131296727;
			public const int ImgAsianHandicapHomeOddsLock = 2131296728;
			public const int ImgAsianHandicapHomeOddsState = 2131296729;
			public const int ImgAway1x2OddsLock = 2131296498;
			public const int ImgAway1x2OddsState = 2131296499;
			public const int ImgAwayAwayOddsLock = 2131296534;
			public const int ImgAwayAwayOddsState = 2131296535;
			public const int ImgAwayDrawOddsLock = 2131296525;
			public const int ImgAwayDrawOddsState = 2131296526;
			public const int ImgAwayHandicapOddsLock = 2131296579;
			public const int ImgAwayHandicapOddsState = 2131296580;
			public const int ImgAwayHomeOddsLock = 2131296516;
			public const int ImgAwayHomeOddsState = 2131296517;
			public const int ImgAwayOddEvenLock = 2131296593;
			public const int ImgAwayOddEvenState = 2131296594;
			public const int ImgAwayOddsLock = 2131296472;
			public const int ImgAwayOddsState = 2131296473;
			public const int ImgAwayOverUnderLock = 2131296585;
			public const int ImgAwayOverUnderState = 2131296586;
			public const int ImgDraw1x2OddsLock = 2131296495;
			public const int ImgDraw1x2OddsState = 2131296496;
			public const int ImgDrawAwayOddsLock = 2131296531;
			public const int ImgDrawAwayOddsState = 2131296532;
			public const int ImgDrawDrawOddsLock = 2131296522;
			public const int ImgDrawDrawOddsState = 2131296523;
			public const int ImgDrawHomeOddsLock = 2131296513;
			public const int ImgDrawHomeOddsState = 2131296514;
			public const int ImgDrawOddsLock = 2131296468;
			public const int ImgDrawOddsState = 2131296469;
			public const int ImgFirstOddsLock = 2131296675;
			public const int ImgFirstOddsState = 2131296676;
			public const int ImgHome1x2OddsLock = 2131296492;
			public const int ImgHome1x2OddsState = 2131296493;
			public const int ImgHomeAwayOddsLock = 2131296528;
			public const int ImgHomeAwayOddsState = 2131296529;
			public const int ImgHomeDrawOddsLock = 2131296519;
			public const int ImgHomeDrawOddsState = 2131296520;
			public const int ImgHomeHandicapOddsLock = 2131296576;
			public const int ImgHomeHandicapOddsState = 2131296577;
			public const int ImgHomeHomeOddsLock = 2131296510;
			public const int ImgHomeHomeOddsState = 2131296511;
			public const int ImgHomeOddEvenLock = 2131296589;
			public const int ImgHomeOddEvenState = 2131296590;
			public const int ImgHomeOddsLock = 2131296464;
			public const int ImgHomeOddsState = 2131296465;
			public const int ImgHomeOverUnderLock = 2131296582;
			public const int ImgHomeOverUnderState = 2131296583;
			public const int ImgMatchResultAwayOddsLock = 2131296730;
			public const int ImgMatchResultAwayOddsState = 2131296731;
			public const int ImgMatchResultDrawOddsLock = 2131296732;
			public const int ImgMatchResultDrawOddsState = 2131296733;
			public const int ImgMatchResultHomeOddsLock = 2131296734;
			public const int ImgMatchResultHomeOddsState = 2131296735;
			public const int ImgOddsState = 2131296736;
			public const int ImgOdds_0_1_Lock = 2131296689;
			public const int ImgOdds_0_1_State = 2131296690;
			public const int ImgOdds_2_3_Lock = 2131296692;
			public const int ImgOdds_2_3_State = 2131296693;
			public const int ImgOdds_4_6_Lock = 2131296695;
			public const int ImgOdds_4_6_State = 2131296696;
			public const int ImgOdds_7_Up_Lock = 2131296698;
			public const int ImgOdds_7_Up_State = 2131296699;
			public const int ImgOtherOddsLock = 2131296460;
			public const int ImgOtherOddsState = 2131296461;
			public const int ImgOverUnderAwayOddsLock = 2131296737;
			public const int ImgOverUnderAwayOddsState = 2131296738;
			public const int ImgOverUnderHomeOddsLock = 2131296739;
			public const int ImgOverUnderHomeOddsState = 2131296740;
			public const int ImgSecondOddsLock = 2131296678;
			public const int ImgSecondOddsState = 2131296679;
			public const int InformationView = 2131296565;
			public const int InputAmount = 2131296432;
			public const int KindBettingCloseButton = 2131296661;
			public const int KindBettingResultCloseButton = 2131296671;
			public const int KindBettingResultView = 2131296669;
			public const int KindBettingView = 2131296660;
			public const int LastMonthButton = 2131296680;
			public const int LastbetList = 2131296741;
			public const int ListView = 2131296568;
			public const int LiveVideoWebView = 2131296624;
			public const int LoadingView = 2131296441;
			public const int Login = 2131296742;
			public const int LoginView = 2131296606;
			public const int META = 2131296313;
			public const int MaskView = 2131296424;
			public const int MenuGridView = 2131296616;
			public const int MenuPopContentView = 2131296615;
			public const int MenuToolsPopButton = 2131296743;
			public const int MenuToolsView = 2131296663;
			public const int MessageListview = 2131296744;
			public const int MoreBetSecionView = 2131296628;
			public const int MoreBetSectionListView = 2131296630;
			public const int MoreKindBetButton = 2131296664;
			public const int MoreKindBetCloseButton = 2131296667;
			public const int MoreKindBetParentView = 2131296665;
			public const int MoreKindBetView = 2131296666;
			public const int MoreOddsImage = 2131296626;
			public const int MoreOddsListView = 2131296627;
			public const int MvvmCrossTagId = 2131296285;
			public const int MvxBindingTagUnique = 2131296286;
			public const int MvxListView = 2131296417;
			public const int MvxListViewInDetails = 2131296668;
			public const int MvxListViewInResult = 2131296670;
			public const int MvxListViewInSports = 2131296662;
			public const int NameText = 2131296566;
			public const int OddsListView = 2131296458;
			public const int OddsNameTextView = 2131296429;
			public const int OddsStatusImageView = 2131296427;
			public const int OddsStringTextView = 2131296428;
			public const int OddsTextView = 2131296490;
			public const int Odds_0_1 = 2131296688;
			public const int Odds_2_3 = 2131296691;
			public const int Odds_4_6 = 2131296694;
			public const int Odds_7_Up = 2131296697;
			public const int OneWeekButton = 2131296682;
			public const int OpenMoreBetSecion = 2131296625;
			public const int OpenRegisterButton = 2131296609;
			public const int OtherOdds = 2131296459;
			public const int OverUnderParameter = 2131296450;
			public const int ProvinceItemsSpinner = 2131296633;
			public const int QRCodeImage = 2131296656;
			public const int RadioButtonFA1 = 2131296745;
			public const int RadioButtonFA2 = 2131296746;
			public const int RadioButtonFA3 = 2131296747;
			public const int RadioButtonFA4 = 2131296748;
			public const int RadioButtonFA5 = 2131296749;
			public const int RealNameText = 2131296672;
			public const int RecyclerView = 2131296447;
			public const int RefreshButton = 2131296618;
			public const int RefreshLayout = 2131296617;
			public const int Register = 2131296750;
			public const int RegisterView = 2131296610;
			public const int SHIFT = 2131296314;
			public const int SYM = 2131296315;
			public const int SaveQRCodeButton = 2131296659;
			public const int SecondOdds = 2131296677;
			public const int SelectDateButton = 2131296418;
			public const int SelectDateIcon = 2131296419;
			public const int SelectDateTextView = 2131296420;
			public const int SheetText1 = 2131296410;
			public const int SheetText2 = 2131296411;
			public const int ShimmerFrame = 2131296440;
			public const int ShimmerView = 2131296439;
			public const int SportImageBK = 2131296623;
			public const int StatusImageView = 2131296445;
			public const int StatusMessageTextView = 2131296430;
			public const int StatusText = 2131296620;
			public const int StatusTextView = 2131296446;
			public const int TakePhotoView = 2131296655;
			public const int TextOdds = 2131296751;
			public const int TextSecondOdds = 2131296752;
			public const int TimeItemsSpinner = 2131296703;
			public const int TitleText = 2131296409;
			public const int TotalCountText = 2131296567;
			public const int TransferInSpinner = 2131296701;
			public const int TransferOutSpinner = 2131296700;
			public const int TxtAsianHandicapAwayOdds = 2131296753;
			public const int TxtAsianHandicapAwayParameter = 2131296754;
			public const int TxtAsianHandicapHomeOdds = 2131296755;
			public const int TxtAsianHandicapHomeParameter = 2131296756;
			public const int TxtMatchResultAwayOdds = 2131296757;
			public const int TxtMatchResultAwayParameter = 2131296758;
			public const int TxtMatchResultDrawOdds = 2131296759;
			public const int TxtMatchResultDrawOddsTip = 2131296760;
			public const int TxtMatchResultHomeOdds = 2131296761;
			public const int TxtMatchResultParameter = 2131296762;
			public const int TxtOverUnderAwayOdds = 2131296763;
			public const int TxtOverUnderAwayParameter = 2131296764;
			public const int TxtOverUnderHomeOdds = 2131296765;
			public const int TxtOverUnderHomeParameter = 2131296766;
			public const int TypeItemsSpinner = 2131296702;
			public const int VersionContent = 2131296705;
			public const int VersionTitle = 2131296704;
			public const int VideoPlayer = 2131296605;
			public const int action0 = 2131296639;
			public const int action_bar = 2131296394;
			public const int action_bar_activity_content = 2131296257;
			public const int action_bar_container = 2131296393;
			public const int action_bar_root = 2131296389;
			public const int action_bar_spinner = 2131296258;
			public const int action_bar_subtitle = 2131296361;
			public const int action_bar_title = 2131296360;
			public const int action_container = 2131296636;
			public const int action_context_bar = 2131296395;
			public const int action_divider = 2131296643;
			public const int action_image = 2131296637;
			public const int action_menu_divider = 2131296259;
			public const int action_menu_presenter = 2131296260;
			public const int action_mode_bar = 2131296391;
			public const int action_mode_bar_stub = 2131296390;
			public const int action_mode_close_button = 2131296362;
			public const int action_text = 2131296638;
			public const int actions = 2131296652;
			public const int activity_chooser_view_content = 2131296363;
			public const int add = 2131296299;
			public const int alertTitle = 2131296382;
			public const int all = 2131296342;
			public const int always = 2131296316;
			public const int async = 2131296346;
			public const int auto = 2131296328;
			public const int awayHandicapOdds = 2131296767;
			public const int awayOverUnderOdds = 2131296768;
			public const int away_1x2_odds = 2131296769;
			public const int away_1x2_parameter = 2131296770;
			public const int away_handicap_odds = 2131296771;
			public const int away_handicap_parameter = 2131296772;
			public const int away_odd_even_odds = 2131296773;
			public const int away_odd_even_parameter = 2131296774;
			public const int away_over_under_odds = 2131296775;
			public const int away_over_under_parameter = 2131296776;
			public const int backgroundImg = 2131296777;
			public const int bankNameSpinner = 2131296778;
			public const int beginning = 2131296307;
			public const int birthDatePicker = 2131296779;
			public const int blocking = 2131296347;
			public const int blurbyIvbg = 2131296780;
			public const int bottom = 2131296321;
			public const int btn_closesection = 2131296781;
			public const int btn_opensection = 2131296782;
			public const int btn_pop_toolsmenu = 2131296783;
			public const int buttonCancel = 2131296784;
			public const int buttonClose = 2131296785;
			public const int buttonForcedUpdate = 2131296786;
			public const int buttonPanel = 2131296369;
			public const int buttonUpdate = 2131296787;
			public const int button_add_response = 2131296549;
			public const int button_attachment = 2131296544;
			public const int button_login = 2131296554;
			public const int button_refresh = 2131296550;
			public const int button_send = 2131296545;
			public const int button_update = 2131296558;
			public const int cancel_action = 2131296640;
			public const int center = 2131296329;
			public const int center_horizontal = 2131296330;
			public const int center_vertical = 2131296331;
			public const int checkbox = 2131296385;
			public const int chkCollect = 2131296788;
			public const int chronometer = 2131296648;
			public const int citySpinner = 2131296789;
			public const int classification_SubHeaderView = 2131296790;
			public const int clip_horizontal = 2131296338;
			public const int clip_vertical = 2131296339;
			public const int close_more_kind_bet_button = 2131296791;
			public const int collapseActionView = 2131296317;
			public const int competitionExpandArrow = 2131296792;
			public const int competitionSectionName = 2131296793;
			public const int competition_name_text = 2131296794;
			public const int competition_status_image = 2131296795;
			public const int confirm_button = 2131296796;
			public const int container = 2131296477;
			public const int container_two = 2131296797;
			public const int content = 2131296798;
			public const int contentPanel = 2131296372;
			public const int content_frame = 2131296456;
			public const int coordinator = 2131296478;
			public const int custom = 2131296379;
			public const int customPanel = 2131296378;
			public const int cw_0 = 2131296352;
			public const int cw_180 = 2131296353;
			public const int cw_270 = 2131296354;
			public const int cw_90 = 2131296355;
			public const int datepicker = 2131296799;
			public const int decor_content_parent = 2131296392;
			public const int default_activity_button = 2131296366;
			public const int design_bottom_sheet = 2131296480;
			public const int design_menu_item_action_area = 2131296487;
			public const int design_menu_item_action_area_stub = 2131296486;
			public const int design_menu_item_text = 2131296485;
			public const int design_navigation_view = 2131296484;
			public const int dialog_bet_order_date_1_week = 2131296800;
			public const int dialog_bet_order_date_24_hour = 2131296801;
			public const int dialog_bet_order_date_48_hour = 2131296802;
			public const int dialog_bet_order_date_current_month = 2131296803;
			public const int dialog_bet_order_date_last_month = 2131296804;
			public const int dialog_list_view = 2131296805;
			public const int dialog_select_odds_sort_competition = 2131296806;
			public const int dialog_select_odds_sort_time = 2131296807;
			public const int dialog_select_odds_type_euro = 2131296808;
			public const int dialog_select_odds_type_hk = 2131296809;
			public const int disableHome = 2131296292;
			public const int districtSpinner = 2131296810;
			public const int edit_query = 2131296396;
			public const int end = 2131296308;
			public const int end_padder = 2131296654;
			public const int enterAlways = 2131296323;
			public const int enterAlwaysCollapsed = 2131296324;
			public const int exitUntilCollapsed = 2131296325;
			public const int exlv_today_odds = 2131296811;
			public const int expand_activities_button = 2131296364;
			public const int expandableListView = 2131296812;
			public const int expandableListViewOdds = 2131296813;
			public const int expanded_menu = 2131296384;
			public const int fill = 2131296340;
			public const int fill_horizontal = 2131296341;
			public const int fill_vertical = 2131296332;
			public const int filteritem_content = 2131296814;
			public const int filteritem_overlay = 2131296815;
			public const int filterlist = 2131296816;
			public const int @fixed = 2131296344;
			public const int floatButw_Button = 2131296817;
			public const int forever = 2131296348;
			public const int fromSpinner = 2131296818;
			public const int gestureUnlockLayout = 2131296819;
			public const int ghost_view = 2131296266;
			public const int gotoBankButton = 2131296820;
			public const int gridView = 2131296821;
			public const int guide_btn_start = 2131296822;
			public const int guide_ll_dot = 2131296823;
			public const int guide_vp_content = 2131296824;
			public const int handicapParameter = 2131296825;
			public const int hintLayout = 2131296826;
			public const int hoAwayOdds = 2131296827;
			public const int hoHomeOdds = 2131296828;
			public const int home = 2131296261;
			public const int homeAsUp = 2131296293;
			public const int homeHandicapOdds = 2131296829;
			public const int homeOverUnderOdds = 2131296830;
			public const int home_1x2_odds = 2131296831;
			public const int home_1x2_parameter = 2131296832;
			public const int home_handicap_odds = 2131296833;
			public const int home_handicap_parameter = 2131296834;
			public const int home_odd_even_odds = 2131296835;
			public const int home_odd_even_parameter = 2131296836;
			public const int home_over_under_odds = 2131296837;
			public const int home_over_under_parameter = 2131296838;
			public const int icon = 2131296368;
			public const int icon_group = 2131296653;
			public const int ifRoom = 2131296318;
			public const int image = 2131296365;
			public const int imgAwayOddsLock = 2131296839;
			public const int imgAwayOddsState = 2131296840;
			public const int imgHomeOddsLock = 2131296841;
			public const int imgHomeOddsState = 2131296842;
			public const int imgOtherOddsLock = 2131296843;
			public const int imgOtherOddsState = 2131296844;
			public const int imgSoccerAway1x2OddsLock = 2131296845;
			public const int imgSoccerAway1x2OddsState = 2131296846;
			public const int imgSoccerDraw1x2OddsLock = 2131296847;
			public const int imgSoccerDraw1x2OddsState = 2131296848;
			public const int imgSoccerHome1x2OddsLock = 2131296849;
			public const int imgSoccerHome1x2OddsState = 2131296850;
			public const int img_AwayAwayOddsLock = 2131296851;
			public const int img_AwayAwayOddsState = 2131296852;
			public const int img_AwayDrawOddsLock = 2131296853;
			public const int img_AwayDrawOddsState = 2131296854;
			public const int img_AwayHomeOddsLock = 2131296855;
			public const int img_AwayHomeOddsState = 2131296856;
			public const int img_DrawAwayOddsLock = 2131296857;
			public const int img_DrawAwayOddsState = 2131296858;
			public const int img_DrawDrawOddsLock = 2131296859;
			public const int img_DrawDrawOddsState = 2131296860;
			public const int img_DrawHomeOddsLock = 2131296861;
			public const int img_DrawHomeOddsState = 2131296862;
			public const int img_HomeAwayOddsLock = 2131296863;
			public const int img_HomeAwayOddsState = 2131296864;
			public const int img_HomeDrawOddsLock = 2131296865;
			public const int img_HomeDrawOddsState = 2131296866;
			public const int img_HomeHomeOddsLock = 2131296867;
			public const int img_HomeHomeOddsState = 2131296868;
			public const int img_away_1x2_odds_lock = 2131296869;
			public const int img_away_1x2_odds_state = 2131296870;
			public const int img_away_handicap_odds_lock = 2131296871;
			public const int img_away_handicap_odds_state = 2131296872;
			public const int img_away_odd_even_odds_lock = 2131296873;
			public const int img_away_odd_even_odds_state = 2131296874;
			public const int img_away_over_under_odds_lock = 2131296875;
			public const int img_away_over_under_odds_state = 2131296876;
			public const int img_home_1x2_odds_lock = 2131296877;
			public const int img_home_1x2_odds_state = 2131296878;
			public const int img_home_handicap_odds_lock = 2131296879;
			public const int img_home_handicap_odds_state = 2131296880;
			public const int img_home_odd_even_odds_lock = 2131296881;
			public const int img_home_odd_even_odds_state = 2131296882;
			public const int img_home_over_under_odds_lock = 2131296883;
			public const int img_home_over_under_odds_state = 2131296884;
			public const int info = 2131296649;
			public const int input_email = 2131296540;
			public const int input_message = 2131296542;
			public const int input_name = 2131296539;
			public const int input_password = 2131296553;
			public const int input_subject = 2131296541;
			public const int italic = 2131296349;
			public const int item_cancel_text = 2131296885;
			public const int item_odds1X2_HomeLock = 2131296886;
			public const int item_odds1X2_HomeState = 2131296887;
			public const int item_odds1x2_AwayLock = 2131296888;
			public const int item_odds1x2_AwayState = 2131296889;
			public const int item_touch_helper_previous_elevation = 2131296256;
			public const int iv_sport_image_bk = 2131296890;
			public const int kind_betting_close_button = 2131296891;
			public const int kind_betting_result_close_button = 2131296892;
			public const int kind_betting_result_view = 2131296893;
			public const int kind_betting_view = 2131296894;
			public const int label_author = 2131296560;
			public const int label_date = 2131296561;
			public const int label_last_updated = 2131296547;
			public const int label_message = 2131296536;
			public const int label_text = 2131296562;
			public const int label_title = 2131296556;
			public const int label_version = 2131296557;
			public const int largeLabel = 2131296476;
			public const int lay_down = 2131296358;
			public const int left = 2131296333;
			public const int line1 = 2131296279;
			public const int line3 = 2131296280;
			public const int linear = 2131296356;
			public const int list = 2131296895;
			public const int listMode = 2131296289;
			public const int listView = 2131296896;
			public const int list_attachments = 2131296563;
			public const int list_feedback_messages = 2131296551;
			public const int list_item = 2131296367;
			public const int list_view_in_detail = 2131296897;
			public const int list_view_in_result = 2131296898;
			public const int list_view_in_sport = 2131296899;
			public const int ll = 2131296508;
			public const int loadingImage = 2131296603;
			public const int loadingProgressBar = 2131296601;
			public const int loadingProgressWheel = 2131296604;
			public const int lvOdds = 2131296900;
			public const int lvOddsList = 2131296901;
			public const int mGestureUnLockViewGroup = 2131296902;
			public const int main_frame = 2131296455;
			public const int masked = 2131296709;
			public const int media_actions = 2131296642;
			public const int menu_side_iv_menu_button = 2131296903;
			public const int message = 2131296687;
			public const int middle = 2131296309;
			public const int mini = 2131296343;
			public const int moreBetSesectionListView = 2131296904;
			public const int more_bet_section = 2131296905;
			public const int more_kind_bet_button = 2131296906;
			public const int more_kind_bet_parent_view = 2131296907;
			public const int more_kind_bet_view = 2131296908;
			public const int more_odds_listView = 2131296909;
			public const int multiply = 2131296300;
			public const int navigation_frame = 2131296457;
			public const int navigation_header_container = 2131296483;
			public const int never = 2131296319;
			public const int none = 2131296294;
			public const int normal = 2131296290;
			public const int notification_background = 2131296651;
			public const int notification_main_column = 2131296645;
			public const int notification_main_column_container = 2131296644;
			public const int odds_1x2_away = 2131296910;
			public const int odds_1x2_home = 2131296911;
			public const int otherOdds = 2131296912;
			public const int other_more_listView = 2131296913;
			public const int other_more_sport_image = 2131296914;
			public const int overUnderParameter = 2131296915;
			public const int pager = 2131296916;
			public const int parallax = 2131296336;
			public const int parentPanel = 2131296371;
			public const int parent_matrix = 2131296267;
			public const int pb_listview_footer = 2131296596;
			public const int pb_listview_header = 2131296598;
			public const int pb_progress_bar = 2131296917;
			public const int pin = 2131296337;
			public const int popup_dialog_layout_cancel_button = 2131296918;
			public const int popup_dialog_layout_confirm_button = 2131296919;
			public const int progress_circular = 2131296262;
			public const int progress_horizontal = 2131296263;
			public const int provinceSpinner = 2131296920;
			public const int pull_out = 2131296359;
			public const int qrcodeImageView = 2131296921;
			public const int radial = 2131296357;
			public const int radio = 2131296387;
			public const int recyclerView = 2131296922;
			public const int recyclerViewSport = 2131296923;
			public const int refresh_button = 2131296924;
			public const int relativeLayout1 = 2131296619;
			public const int restart = 2131296350;
			public const int reverse = 2131296351;
			public const int right = 2131296334;
			public const int right_icon = 2131296650;
			public const int right_side = 2131296646;
			public const int saveButtonView = 2131296925;
			public const int save_image_matrix = 2131296268;
			public const int save_non_transition_alpha = 2131296269;
			public const int save_scale_type = 2131296270;
			public const int screen = 2131296301;
			public const int scroll = 2131296326;
			public const int scrollIndicatorDown = 2131296377;
			public const int scrollIndicatorUp = 2131296373;
			public const int scrollView = 2131296374;
			public const int scrollable = 2131296345;
			public const int search_badge = 2131296398;
			public const int search_bar = 2131296397;
			public const int search_button = 2131296399;
			public const int search_close_btn = 2131296404;
			public const int search_edit_frame = 2131296400;
			public const int search_go_btn = 2131296406;
			public const int search_mag_icon = 2131296401;
			public const int search_plate = 2131296402;
			public const int search_src_text = 2131296403;
			public const int search_voice_btn = 2131296407;
			public const int select_dialog_listview = 2131296408;
			public const int sheet_cancel = 2131296926;
			public const int sheet_confirm = 2131296927;
			public const int sheet_text_1 = 2131296928;
			public const int sheet_text_2 = 2131296929;
			public const int shortcut = 2131296386;
			public const int showCustom = 2131296295;
			public const int showHome = 2131296296;
			public const int showTitle = 2131296297;
			public const int sliding_tabs = 2131296930;
			public const int smallLabel = 2131296475;
			public const int snackbar_action = 2131296482;
			public const int snackbar_text = 2131296481;
			public const int snap = 2131296327;
			public const int spacer = 2131296370;
			public const int spinner_end_date = 2131296931;
			public const int spinner_start_date = 2131296932;
			public const int split_action_bar = 2131296264;
			public const int src_atop = 2131296302;
			public const int src_in = 2131296303;
			public const int src_over = 2131296304;
			public const int start = 2131296335;
			public const int status_bar_latest_event_content = 2131296641;
			public const int status_error = 2131296933;
			public const int statusbarutil_fake_status_bar_view = 2131296287;
			public const int statusbarutil_translucent_view = 2131296288;
			public const int submenuarrow = 2131296388;
			public const int submit_area = 2131296405;
			public const int tabLayout = 2131296421;
			public const int tabMode = 2131296291;
			public const int tabs = 2131296934;
			public const int tag_transition_group = 2131296281;
			public const int text = 2131296282;
			public const int text2 = 2131296283;
			public const int textSpacerNoButtons = 2131296376;
			public const int textSpacerNoTitle = 2131296375;
			public const int textView2 = 2131296622;
			public const int textViewContent = 2131296935;
			public const int textViewStatus = 2131296602;
			public const int textViewVersion = 2131296936;
			public const int text_headline = 2131296552;
			public const int text_input_password_toggle = 2131296488;
			public const int textinput_counter = 2131296276;
			public const int textinput_error = 2131296277;
			public const int textview_count = 2131296937;
			public const int textview_title = 2131296938;
			public const int time = 2131296647;
			public const int title = 2131296284;
			public const int titleDividerNoCustom = 2131296383;
			public const int title_template = 2131296381;
			public const int tmpl_lst_moneyline_odds_away1x2_img_lock = 2131296939;
			public const int tmpl_lst_moneyline_odds_away1x2_img_state = 2131296940;
			public const int tmpl_lst_moneyline_odds_away1x2_txt = 2131296941;
			public const int tmpl_lst_moneyline_odds_home1x2_img_lock = 2131296942;
			public const int tmpl_lst_moneyline_odds_home1x2_img_state = 2131296943;
			public const int tmpl_lst_moneyline_odds_home1x2_txt = 2131296944;
			public const int toSpinner = 2131296945;
			public const int toolbar = 2131296686;
			public const int toolbar_newbankcard = 2131296631;
			public const int top = 2131296322;
			public const int topPanel = 2131296380;
			public const int touch_outside = 2131296479;
			public const int transition_current_scene = 2131296271;
			public const int transition_layout_save = 2131296272;
			public const int transition_position = 2131296273;
			public const int transition_scene_layoutid_cache = 2131296274;
			public const int transition_transform = 2131296275;
			public const int trash = 2131296415;
			public const int tvAwayParameter = 2131296946;
			public const int tvHomeParameter = 2131296947;
			public const int tv_AwayAwayOdds = 2131296948;
			public const int tv_AwayDrawOdds = 2131296949;
			public const int tv_AwayHomeOdds = 2131296950;
			public const int tv_DrawAwayOdds = 2131296951;
			public const int tv_DrawDrawOdds = 2131296952;
			public const int tv_DrawHomeOdds = 2131296953;
			public const int tv_HomeAwayOdds = 2131296954;
			public const int tv_HomeDrawOdds = 2131296955;
			public const int tv_HomeHomeOdds = 2131296956;
			public const int tv_last_update_time = 2131296957;
			public const int tv_listview_footer_state = 2131296597;
			public const int tv_listview_header_last_update_time = 2131296600;
			public const int tv_listview_header_state = 2131296599;
			public const int tv_state = 2131296958;
			public const int txtSoccerAway1x2Odds = 2131296959;
			public const int txtSoccerDraw1x2Odds = 2131296960;
			public const int txtSoccerDraw1x2OddsTip = 2131296961;
			public const int txtSoccerHome1x2Odds = 2131296962;
			public const int txvAsianHandicap = 2131296963;
			public const int txvAwayAsianHandicap = 2131296964;
			public const int txvAwayOverUnder = 2131296965;
			public const int txvHomeAsianHandicap = 2131296966;
			public const int txvHomeOverUnder = 2131296967;
			public const int txvOverUnder = 2131296968;
			public const int uniform = 2131296305;
			public const int up = 2131296265;
			public const int upper_menu_tools_layout = 2131296969;
			public const int useLogo = 2131296298;
			public const int videoView = 2131296970;
			public const int viewPager = 2131296422;
			public const int view_header = 2131296555;
			public const int view_offset_helper = 2131296278;
			public const int view_pager = 2131296971;
			public const int viewpager = 2131296507;
			public const int visible = 2131296708;
			public const int web_update_details = 2131296559;
			public const int withText = 2131296320;
			public const int wrap_content = 2131296306;
			public const int wrapper_attachments = 2131296543;
			public const int wrapper_feedback = 2131296538;
			public const int wrapper_feedback_scroll = 2131296537;
			public const int wrapper_messages = 2131296546;
			public const int wrapper_messages_buttons = 2131296548;
			public const int wv_gamelive = 2131296972;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			public const int abc_config_activityDefaultDur = 2131623936;
			public const int abc_config_activityShortDur = 2131623937;
			public const int app_bar_elevation_anim_duration = 2131623941;
			public const int bottom_sheet_slide_duration = 2131623942;
			public const int cancel_button_image_alpha = 2131623938;
			public const int config_tooltipAnimTime = 2131623939;
			public const int design_snackbar_text_max_lines = 2131623940;
			public const int hide_password_duration = 2131623943;
			public const int show_password_duration = 2131623944;
			public const int status_bar_notification_info_maxnum = 2131623945;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public partial class Layout
		{
			public const int ActionSheet = 2130903040;
			public const int Activity_Login = 2130903041;
			public const int AnnounceListLayout = 2130903042;
			public const int BetOrderRecords = 2130903043;
			public const int BetOrders = 2130903044;
			public const int BindEmailLayout = 2130903045;
			public const int CellMenuToolbar = 2130903046;
			public const int CellSelectCompetition = 2130903047;
			public const int CellSelectCompetitionSection = 2130903048;
			public const int CellSelectEarlyDate = 2130903049;
			public const int ChangeEmailLayout = 2130903050;
			public const int CollectionOddsNaviBarItemView = 2130903051;
			public const int CollectionOddsPage = 2130903052;
			public const int CustomTab = 2130903053;
			public const int DatePicker = 2130903054;
			public const int Early_odds_Activity = 2130903055;
			public const int EventItem = 2130903056;
			public const int EventSectionItem = 2130903057;
			public const int FixAmountPayFragment = 2130903058;
			public const int HomeMenuFragment = 2130903059;
			public const int InplayOdds = 2130903060;
			public const int InplayOddsOtherOdds = 2130903061;
			public const int InplayOdds_GameItem = 2130903062;
			public const int InplayOdds_Item = 2130903063;
			public const int LimitAccess = 2130903064;
			public const int Main = 2130903065;
			public const int MenuPopToolbar = 2130903066;
			public const int MessageInboxFragment = 2130903067;
			public const int MessageLayout = 2130903068;
			public const int MessageOutBoxDetialLayout = 2130903069;
			public const int MessageOutboxFragment = 2130903070;
			public const int MessageWriteFragment = 2130903071;
			public const int ModifyPasswordLayout = 2130903072;
			public const int MoreOddsBetFragment = 2130903073;
			public const int OddsCompetitionButtonView = 2130903074;
			public const int OddsCompetitionSectionView = 2130903075;
			public const int OddsMarketListCell = 2130903076;
			public const int OddsPageCompetitionChildSectionItemView = 2130903077;
			public const int OtherPay = 2130903078;
			public const int OtherPayWithCardFragment = 2130903079;
			public const int ParlayOddsFragment = 2130903080;
			public const int ParlayOddsMenuItemCell = 2130903081;
			public const int ParlayStatementDetailLayout = 2130903082;
			public const int Personal = 2130903083;
			public const int PropositionOddsVersusListItemView = 2130903084;
			public const int SelectBankCard = 2130903085;
			public const int SelectCompetition = 2130903086;
			public const int SelectEarlyDate = 2130903089;
			public const int ThirdPay = 2130903090;
			public const int TopSpeedPayFragment = 2130903091;
			public const int TransRecordLayout = 2130903092;
			public const int TransRecordSearchDropdownTemplate = 2130903093;
			public const int TransRecordSearchItemTemplate = 2130903094;
			public const int TransRecordSearchLayout = 2130903095;
			public const int UnBetOrderRecords = 2130903096;
			public const int UnBindPhoneLayout = 2130903097;
			public const int UpdateVersion = 2130903098;
			public const int WithdrawalLayout = 2130903099;
			public const int activity_about = 2130903100;
			public const int activity_bank_card_list = 2130903101;
			public const int activity_bind_phone = 2130903102;
			public const int activity_change_phone = 2130903103;
			public const int activity_customer_service = 2130903552;
			public const int activity_deposit = 2130903104;
			public const int activity_edit_user_info = 2130903105;
			public const int activity_fifa_activity_detail = 2130903648;
			public const int activity_fifa_activity_record = 2130903649;
			public const int activity_find_password = 2130903106;
			public const int activity_find_password_by_phone = 2130903107;
			public const int activity_gestureset = 2130903108;
			public const int activity_guide = 2130903109;
			public const int activity_more_bet = 2130903111;
			public const int activity_new_bank_card = 2130903112;
			public const int activity_other_pay_success = 2130903113;
			public const int activity_othermore = 2130903114;
			public const int activity_personal_expand = 2130903115;
			public const int activity_today_odds = 2130903116;
			public const int activity_top_speed_pay_detail = 2130903126;
			public const int activity_transfer = 2130903127;
			public const int dialog_alert = 2130903128;
			public const int dialog_betorder_date = 2130903129;
			public const int dialog_betting = 2130903130;
			public const int dialog_download_bet_app = 2130903650;
			public const int dialog_fifa_activity_get_reward = 2130903651;
			public const int dialog_fifa_activity_info = 2130903652;
			public const int dialog_lastbet_order = 2130903131;
			public const int dialog_message_inbox_detail = 2130903132;
			public const int dialog_parlay_betting = 2130903133;
			public const int dialog_select_bank = 2130903134;
			public const int dialog_select_oddssorttype = 2130903135;
			public const int dialog_select_oddstype = 2130903136;
			public const int dialog_top_speed_alipay_guide = 2130903137;
			public const int guide_back = 2130903139;
			public const int guide_front = 2130903140;
			public const int item_announce = 2130903141;
			public const int item_bank = 2130903142;
			public const int item_bank_card = 2130903143;
			public const int item_betorder = 2130903144;
			public const int item_betorder_parlay = 2130903145;
			public const int item_fifa_activity_record = 2130903653;
			public const int item_home_menu = 2130903146;
			public const int item_lastbet_order = 2130903147;
			public const int item_lastbet_parlay = 2130903148;
			public const int item_message = 2130903149;
			public const int item_message_reply = 2130903150;
			public const int item_parlay = 2130903151;
			public const int item_parlay_result = 2130903152;
			public const int item_personal_menu = 2130903153;
			public const int item_row_parlay_bet_detail = 2130903154;
			public const int item_row_parlay_bet_sport = 2130903155;
			public const int item_select_bank_card = 2130903156;
			public const int item_spinner_drop_view = 2130903157;
			public const int item_spinner_view = 2130903158;
			public const int item_trans_record = 2130903159;
			public const int item_unbetorder = 2130903160;
			public const int item_unbetorder_parlay = 2130903161;
			public const int list_item_correctscore_odds_versus = 2130903162;
			public const int listitem_competition_section = 2130903163;
			public const int listitem_match_odds = 2130903164;
			public const int listitem_moreodds = 2130903165;
			public const int listview_footer = 2130903166;
			public const int listview_header = 2130903168;
			public const int moreodds_1x2 = 2130903189;
			public const int moreodds_correctscore_10 = 2130903088;
			public const int moreodds_correctscore_6 = 2130903087;
			public const int moreodds_default = 2130903138;
			public const int moreodds_halffulltime = 2130903117;
			public const int moreodds_handicap_1 = 2130903118;
			public const int moreodds_handicap_2 = 2130903119;
			public const int moreodds_handicap_3 = 2130903120;
			public const int moreodds_handicap_4 = 2130903121;
			public const int moreodds_handicap_5 = 2130903122;
			public const int moreodds_handicap_6 = 2130903123;
			public const int moreodds_handicap_7 = 2130903124;
			public const int moreodds_handicap_8 = 2130903125;
			public const int moreodds_moneyline = 2130903167;
			public const int moreodds_oddeven = 2130903188;
			public const int moreodds_overunder_1 = 2130903194;
			public const int moreodds_overunder_2 = 2130903195;
			public const int moreodds_overunder_3 = 2130903196;
			public const int moreodds_overunder_4 = 2130903197;
			public const int moreodds_overunder_5 = 2130903198;
			public const int moreodds_overunder_6 = 2130903199;
			public const int moreodds_overunder_7 = 2130903200;
			public const int moreodds_overunder_8 = 2130903201;
			public const int moreodds_proposition_1 = 2130903215;
			public const int moreodds_proposition_10 = 2130903227;
			public const int moreodds_proposition_11 = 2130903217;
			public const int moreodds_proposition_12 = 2130903218;
			public const int moreodds_proposition_13 = 2130903219;
			public const int moreodds_proposition_2 = 2130903216;
			public const int moreodds_proposition_3 = 2130903220;
			public const int moreodds_proposition_4 = 2130903221;
			public const int moreodds_proposition_5 = 2130903222;
			public const int moreodds_proposition_6 = 2130903223;
			public const int moreodds_proposition_7 = 2130903224;
			public const int moreodds_proposition_8 = 2130903225;
			public const int moreodds_proposition_9 = 2130903226;
			public const int moreodds_scoreteam = 2130903110;
			public const int moreodds_totalgoal = 2130903251;
			public const int parameter_versus_odds_list_item_view = 2130903169;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Mipmap
		{
			public const int icon_Betresult_true = 2131361792;
			public const int icon_betresult_false = 2131361793;
			public const int icon_down = 2131361794;
			public const int icon_equal = 2131361795;
			public const int icon_up = 2131361796;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public partial class Raw
		{
			public const int bl_loginG = 2131099648;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
		
		public partial class String
		{
			public const int app_name = 2131034112;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style
		{
			public const int ActionSheetStyle = 2131427328;
			public const int DialogFragmentNoFloating = 2131427329;
			public const int Dialog_FullScreen = 2131427330;
			public const int FullHeightDialog = 2131427331;
			public const int MyTheme = 2131427332;
			public const int MyTheme_Fullscreen = 2131427333;
			public const int SlideDialog = 2131427334;
			public const int TransparentDlgTheme = 2131427335;
			public const int TransparentFullHeightDialog = 2131427336;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591
