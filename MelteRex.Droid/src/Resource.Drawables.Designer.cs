#pragma warning disable 1591

namespace MelteRex.Droid {
	
	
	public partial class Resource {
		
		public class Drawable {
			
			public const int abc_ab_share_pack_mtrl_alpha = 2131230726;
			
			public const int abc_action_bar_item_background_material = 2131230727;
			
			public const int abc_btn_borderless_material = 2131230728;
			
			public const int abc_btn_check_material = 2131230729;
			
			public const int abc_btn_check_to_on_mtrl_000 = 2131230730;
			
			public const int abc_btn_check_to_on_mtrl_015 = 2131230731;
			
			public const int abc_btn_colored_material = 2131230732;
			
			public const int abc_btn_default_mtrl_shape = 2131230733;
			
			public const int abc_btn_radio_material = 2131230734;
			
			public const int abc_btn_radio_to_on_mtrl_000 = 2131230735;
			
			public const int abc_btn_radio_to_on_mtrl_015 = 2131230736;
			
			public const int abc_btn_switch_to_on_mtrl_00001 = 2131230737;
			
			public const int abc_btn_switch_to_on_mtrl_00012 = 2131230738;
			
			public const int abc_cab_background_internal_bg = 2131230739;
			
			public const int abc_cab_background_top_material = 2131230740;
			
			public const int abc_cab_background_top_mtrl_alpha = 2131230741;
			
			public const int abc_control_background_material = 2131230742;
			
			public const int abc_dialog_material_background = 2131230743;
			
			public const int abc_edit_text_material = 2131230744;
			
			public const int abc_ic_ab_back_material = 2131230745;
			
			public const int abc_ic_arrow_drop_right_black_24dp = 2131230746;
			
			public const int abc_ic_clear_material = 2131230747;
			
			public const int abc_ic_commit_search_api_mtrl_alpha = 2131230748;
			
			public const int abc_ic_go_search_api_material = 2131230749;
			
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131230750;
			
			public const int abc_ic_menu_cut_mtrl_alpha = 2131230751;
			
			public const int abc_ic_menu_overflow_material = 2131230752;
			
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131230753;
			
			public const int abc_ic_menu_selectall_mtrl_alpha = 2131230754;
			
			public const int abc_ic_menu_share_mtrl_alpha = 2131230755;
			
			public const int abc_ic_search_api_material = 2131230756;
			
			public const int abc_ic_star_black_16dp = 2131230757;
			
			public const int abc_ic_star_black_36dp = 2131230758;
			
			public const int abc_ic_star_black_48dp = 2131230759;
			
			public const int abc_ic_star_half_black_16dp = 2131230760;
			
			public const int abc_ic_star_half_black_36dp = 2131230761;
			
			public const int abc_ic_star_half_black_48dp = 2131230762;
			
			public const int abc_ic_voice_search_api_material = 2131230763;
			
			public const int abc_item_background_holo_dark = 2131230764;
			
			public const int abc_item_background_holo_light = 2131230765;
			
			public const int abc_list_divider_mtrl_alpha = 2131230766;
			
			public const int abc_list_focused_holo = 2131230767;
			
			public const int abc_list_longpressed_holo = 2131230768;
			
			public const int abc_list_pressed_holo_dark = 2131230769;
			
			public const int abc_list_pressed_holo_light = 2131230770;
			
			public const int abc_list_selector_background_transition_holo_dark = 2131230771;
			
			public const int abc_list_selector_background_transition_holo_light = 2131230772;
			
			public const int abc_list_selector_disabled_holo_dark = 2131230773;
			
			public const int abc_list_selector_disabled_holo_light = 2131230774;
			
			public const int abc_list_selector_holo_dark = 2131230775;
			
			public const int abc_list_selector_holo_light = 2131230776;
			
			public const int abc_menu_hardkey_panel_mtrl_mult = 2131230777;
			
			public const int abc_popup_background_mtrl_mult = 2131230778;
			
			public const int abc_ratingbar_indicator_material = 2131230779;
			
			public const int abc_ratingbar_material = 2131230780;
			
			public const int abc_ratingbar_small_material = 2131230781;
			
			public const int abc_scrubber_control_off_mtrl_alpha = 2131230782;
			
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131230783;
			
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131230784;
			
			public const int abc_scrubber_primary_mtrl_alpha = 2131230785;
			
			public const int abc_scrubber_track_mtrl_alpha = 2131230786;
			
			public const int abc_seekbar_thumb_material = 2131230787;
			
			public const int abc_seekbar_tick_mark_material = 2131230788;
			
			public const int abc_seekbar_track_material = 2131230789;
			
			public const int abc_spinner_mtrl_am_alpha = 2131230790;
			
			public const int abc_spinner_textfield_background_material = 2131230791;
			
			public const int abc_switch_thumb_material = 2131230792;
			
			public const int abc_switch_track_mtrl_alpha = 2131230793;
			
			public const int abc_tab_indicator_material = 2131230794;
			
			public const int abc_tab_indicator_mtrl_alpha = 2131230795;
			
			public const int abc_textfield_activated_mtrl_alpha = 2131230803;
			
			public const int abc_textfield_default_mtrl_alpha = 2131230804;
			
			public const int abc_textfield_search_activated_mtrl_alpha = 2131230805;
			
			public const int abc_textfield_search_default_mtrl_alpha = 2131230806;
			
			public const int abc_textfield_search_material = 2131230807;
			
			public const int abc_text_cursor_material = 2131230796;
			
			public const int abc_text_select_handle_left_mtrl_dark = 2131230797;
			
			public const int abc_text_select_handle_left_mtrl_light = 2131230798;
			
			public const int abc_text_select_handle_middle_mtrl_dark = 2131230799;
			
			public const int abc_text_select_handle_middle_mtrl_light = 2131230800;
			
			public const int abc_text_select_handle_right_mtrl_dark = 2131230801;
			
			public const int abc_text_select_handle_right_mtrl_light = 2131230802;
			
			public const int abc_vector_test = 2131230808;
			
			public const int Animation_AutoLock = 2131230809;
			
			public const int Animation_Search = 2131230810;
			
			public const int AutoFocus = 2131230811;
			
			public const int avd_hide_password = 2131230812;
			
			public const int avd_show_password = 2131230813;
			
			public const int BackgroundStyle = 2131230814;
			
			public const int BluetoothBad = 2131230815;
			
			public const int BluetoothExcellent = 2131230816;
			
			public const int BluetoothGood = 2131230817;
			
			public const int BluetoothRadioBridge = 2131230818;
			
			public const int Bubble_Cailb = 2131230819;
			
			public const int Bubble_CailbIMU = 2131230820;
			
			public const int ButtonCornerRound = 2131230821;
			
			public const int Calibration = 2131230822;
			
			public const int Calibration01 = 2131230823;
			
			public const int CalibrationSmall = 2131230824;
			
			public const int Cancel = 2131230825;
			
			public const int ChangedPoint = 2131230826;
			
			public const int CheckOff = 2131230827;
			
			public const int CheckOff_Green = 2131230828;
			
			public const int CheckOff_Red = 2131230829;
			
			public const int CheckOff_Yellow = 2131230830;
			
			public const int CheckOn = 2131230831;
			
			public const int CheckOn_Green = 2131230832;
			
			public const int CheckOn_Red = 2131230833;
			
			public const int CheckOn_Yellow = 2131230834;
			
			public const int compe00 = 2131230835;
			
			public const int compe01 = 2131230836;
			
			public const int compe10 = 2131230837;
			
			public const int compe10Big = 2131230838;
			
			public const int compe10Small = 2131230839;
			
			public const int compe10Small1 = 2131230840;
			
			public const int compe10Small1Red = 2131230841;
			
			public const int compe10SmallRed = 2131230842;
			
			public const int compe11 = 2131230843;
			
			public const int compe12 = 2131230844;
			
			public const int CoordList = 2131230845;
			
			public const int Curve = 2131230846;
			
			public const int design_bottom_navigation_item_background = 2131230847;
			
			public const int design_fab_background = 2131230848;
			
			public const int design_ic_visibility = 2131230849;
			
			public const int design_ic_visibility_off = 2131230850;
			
			public const int design_password_eye = 2131230851;
			
			public const int design_snackbar_background = 2131230852;
			
			public const int FCtrlEmpty = 2131230853;
			
			public const int FCtrlGreen = 2131230854;
			
			public const int FCtrlRed = 2131230855;
			
			public const int FCtrlYellow = 2131230856;
			
			public const int Frame = 2131230857;
			
			public const int Icon = 2131230863;
			
			public const int icon_antenna = 2131230864;
			
			public const int icon_app01 = 2131230865;
			
			public const int icon_app02 = 2131230866;
			
			public const int icon_app03 = 2131230867;
			
			public const int icon_app04 = 2131230868;
			
			public const int icon_app11 = 2131230869;
			
			public const int icon_app12 = 2131230870;
			
			public const int icon_app21 = 2131230871;
			
			public const int icon_app22 = 2131230872;
			
			public const int icon_app23 = 2131230873;
			
			public const int icon_arrow = 2131230874;
			
			public const int icon_batt01 = 2131230875;
			
			public const int icon_batt02 = 2131230876;
			
			public const int icon_batt03 = 2131230877;
			
			public const int icon_batt04 = 2131230878;
			
			public const int icon_batt05 = 2131230879;
			
			public const int icon_batt06 = 2131230880;
			
			public const int icon_batt07 = 2131230881;
			
			public const int icon_batt08 = 2131230882;
			
			public const int icon_batt09 = 2131230883;
			
			public const int icon_bluetooth = 2131230884;
			
			public const int icon_bubble0 = 2131230885;
			
			public const int icon_bubble1 = 2131230886;
			
			public const int icon_bubbleB = 2131230887;
			
			public const int icon_bubbleF = 2131230888;
			
			public const int Icon_CoordBase = 2131230889;
			
			public const int Icon_CoordBaseGNSS = 2131230890;
			
			public const int Icon_CoordBM = 2131230891;
			
			public const int Icon_CoordCalc = 2131230892;
			
			public const int Icon_CoordInput = 2131230893;
			
			public const int Icon_CoordObserve = 2131230894;
			
			public const int Icon_CoordPrime = 2131230895;
			
			public const int Icon_CoordSO = 2131230896;
			
			public const int Icon_CoordTripod = 2131230897;
			
			public const int Icon_CoordUndefined = 2131230898;
			
			public const int icon_dbbaseline0 = 2131230899;
			
			public const int icon_dbbaseline1 = 2131230900;
			
			public const int icon_dbpoint = 2131230901;
			
			public const int icon_dbreference = 2131230902;
			
			public const int icon_dbsession0 = 2131230903;
			
			public const int icon_dbsession1 = 2131230904;
			
			public const int icon_dbstakeout0 = 2131230905;
			
			public const int icon_dbstakeout1 = 2131230906;
			
			public const int icon_dbtranscoord = 2131230907;
			
			public const int Icon_Direction = 2131230908;
			
			public const int icon_exchange = 2131230909;
			
			public const int icon_GNSSSetting = 2131230910;
			
			public const int Icon_Job = 2131230911;
			
			public const int Icon_Job_Current = 2131230912;
			
			public const int Icon_Job_Reference = 2131230913;
			
			public const int icon_kanng = 2131230914;
			
			public const int icon_kannone = 2131230915;
			
			public const int icon_kanok = 2131230916;
			
			public const int icon_mea3Geodetic = 2131230917;
			
			public const int icon_mea3R10 = 2131230918;
			
			public const int icon_mea3R2 = 2131230919;
			
			public const int icon_mea3R8 = 2131230920;
			
			public const int icon_mea3R8s = 2131230921;
			
			public const int icon_mea3SP60 = 2131230922;
			
			public const int icon_mea3SP80 = 2131230923;
			
			public const int icon_mea3Unknown = 2131230924;
			
			public const int icon_mea3Zephyr = 2131230925;
			
			public const int icon_measGeodetic = 2131230926;
			
			public const int icon_measR10 = 2131230927;
			
			public const int icon_measR2 = 2131230928;
			
			public const int icon_measR8 = 2131230929;
			
			public const int icon_measR8s = 2131230930;
			
			public const int icon_measSP60 = 2131230931;
			
			public const int icon_measSP80 = 2131230932;
			
			public const int icon_measUnknown = 2131230933;
			
			public const int icon_measZephyr = 2131230934;
			
			public const int icon_menu01 = 2131230935;
			
			public const int icon_menu02 = 2131230936;
			
			public const int icon_menu03 = 2131230937;
			
			public const int icon_menu04 = 2131230938;
			
			public const int icon_menu05 = 2131230939;
			
			public const int icon_menu06 = 2131230940;
			
			public const int icon_menu07 = 2131230941;
			
			public const int icon_menu11 = 2131230942;
			
			public const int icon_menu12 = 2131230943;
			
			public const int icon_menu13 = 2131230944;
			
			public const int icon_menu14 = 2131230945;
			
			public const int icon_menu15 = 2131230946;
			
			public const int icon_menu16 = 2131230947;
			
			public const int icon_menu17 = 2131230948;
			
			public const int icon_menu21 = 2131230949;
			
			public const int Icon_Minus = 2131230950;
			
			public const int Icon_More = 2131230951;
			
			public const int icon_naviArrow = 2131230952;
			
			public const int icon_naviArrowH = 2131230953;
			
			public const int icon_naviArrowV = 2131230954;
			
			public const int icon_naviDir1 = 2131230955;
			
			public const int icon_naviDir2 = 2131230956;
			
			public const int icon_naviDir3 = 2131230957;
			
			public const int icon_naviDir4 = 2131230958;
			
			public const int icon_naviHead = 2131230959;
			
			public const int icon_naviNorth = 2131230960;
			
			public const int icon_naviPos = 2131230961;
			
			public const int Icon_North = 2131230962;
			
			public const int Icon_Plus = 2131230963;
			
			public const int Icon_PoleObserve = 2131230964;
			
			public const int icon_project = 2131230965;
			
			public const int Icon_RadioOff = 2131230966;
			
			public const int Icon_RadioOn = 2131230967;
			
			public const int icon_receiverfile = 2131230968;
			
			public const int icon_Rx10 = 2131230969;
			
			public const int icon_Rx2 = 2131230970;
			
			public const int icon_Rx4 = 2131230971;
			
			public const int icon_Rx5 = 2131230972;
			
			public const int icon_Rx6 = 2131230973;
			
			public const int icon_Rx7 = 2131230974;
			
			public const int icon_Rx8 = 2131230975;
			
			public const int icon_Rx8s = 2131230976;
			
			public const int icon_Rx9 = 2131230977;
			
			public const int icon_satellite = 2131230978;
			
			public const int Icon_Scale = 2131230979;
			
			public const int icon_schedule = 2131230980;
			
			public const int icon_serial = 2131230981;
			
			public const int icon_skyplot0 = 2131230982;
			
			public const int icon_skyplot1 = 2131230983;
			
			public const int icon_skyplot1_Large = 2131230984;
			
			public const int icon_skyplot2 = 2131230985;
			
			public const int icon_skyplot2_Large = 2131230986;
			
			public const int icon_skyplot3 = 2131230987;
			
			public const int icon_skyplot3_Large = 2131230988;
			
			public const int icon_skyplot4 = 2131230989;
			
			public const int icon_skyplot4_Large = 2131230990;
			
			public const int icon_SP60 = 2131230991;
			
			public const int icon_SP80 = 2131230992;
			
			public const int icon_start = 2131230993;
			
			public const int icon_style00 = 2131230994;
			
			public const int icon_style01 = 2131230995;
			
			public const int icon_style02 = 2131230996;
			
			public const int icon_style03 = 2131230997;
			
			public const int icon_style04 = 2131230998;
			
			public const int icon_style05 = 2131230999;
			
			public const int icon_style10 = 2131231000;
			
			public const int icon_style11 = 2131231001;
			
			public const int icon_switch = 2131231002;
			
			public const int icon_transect = 2131231003;
			
			public const int icon_transectArrow = 2131231004;
			
			public const int icon_transectInLine = 2131231005;
			
			public const int icon_transectOnLine = 2131231006;
			
			public const int icon_transectOutLine = 2131231007;
			
			public const int icon_transectSet = 2131231008;
			
			public const int ic_action_flag = 2131230858;
			
			public const int ic_action_logging = 2131230859;
			
			public const int ic_action_nolimit = 2131230860;
			
			public const int ic_action_warning = 2131230861;
			
			public const int ic_action_wating = 2131230862;
			
			public const int JoyStick = 2131231009;
			
			public const int Line = 2131231010;
			
			public const int MainMenu_Antenna = 2131231011;
			
			public const int MainMenu_AppSettings = 2131231012;
			
			public const int MainMenu_BatterRail = 2131231013;
			
			public const int MainMenu_Calibration2 = 2131231014;
			
			public const int MainMenu_Cogo = 2131231015;
			
			public const int MainMenu_CogoArea = 2131231016;
			
			public const int MainMenu_CogoCoord2Raw = 2131231017;
			
			public const int MainMenu_CogoIntersection = 2131231018;
			
			public const int MainMenu_CogoIntersection2L = 2131231019;
			
			public const int MainMenu_CogoIntersection4P = 2131231020;
			
			public const int MainMenu_CogoIntersectionCC = 2131231021;
			
			public const int MainMenu_CogoIntersectionCL = 2131231022;
			
			public const int MainMenu_CogoIntersectionPT = 2131231023;
			
			public const int MainMenu_CogoOffsetPoint = 2131231024;
			
			public const int MainMenu_CogoRaw2Coord = 2131231025;
			
			public const int MainMenu_CogoRawCoordExchange = 2131231026;
			
			public const int MainMenu_CogoRoadRefPoint = 2131231027;
			
			public const int MainMenu_CogoWidthStake = 2131231028;
			
			public const int MainMenu_CommSettings = 2131231029;
			
			public const int MainMenu_CoordinateData = 2131231030;
			
			public const int MainMenu_DataIn = 2131231031;
			
			public const int MainMenu_DataIO = 2131231032;
			
			public const int MainMenu_DataOut = 2131231033;
			
			public const int MainMenu_DesignCenterData = 2131231034;
			
			public const int MainMenu_DesignData = 2131231035;
			
			public const int MainMenu_DesignVerticalData = 2131231036;
			
			public const int MainMenu_DesignXSectionData = 2131231037;
			
			public const int MainMenu_FormCtrlSettings = 2131231038;
			
			public const int MainMenu_HardSettings = 2131231039;
			
			public const int MainMenu_info = 2131231040;
			
			public const int MainMenu_InitialSettings = 2131231041;
			
			public const int MainMenu_Job = 2131231042;
			
			public const int MainMenu_JobManager = 2131231043;
			
			public const int MainMenu_LockAndGo = 2131231044;
			
			public const int MainMenu_Log = 2131231045;
			
			public const int MainMenu_ModelConfig = 2131231046;
			
			public const int MainMenu_RegCode = 2131231047;
			
			public const int MainMenu_RegString = 2131231048;
			
			public const int MainMenu_RoadBearDist = 2131231049;
			
			public const int MainMenu_RoadBearDist_en = 2131231050;
			
			public const int MainMenu_RoadElem = 2131231051;
			
			public const int MainMenu_RoadElem_en = 2131231052;
			
			public const int MainMenu_RoadIPAngDist = 2131231053;
			
			public const int MainMenu_RoadIPAngDist_en = 2131231054;
			
			public const int MainMenu_RoadIPCoord = 2131231055;
			
			public const int MainMenu_RoadIPCoord_en = 2131231056;
			
			public const int MainMenu_RoadManager = 2131231057;
			
			public const int MainMenu_SlopeSettings = 2131231058;
			
			public const int MainMenu_Stakeout = 2131231059;
			
			public const int MainMenu_StakeoutSettings = 2131231060;
			
			public const int MainMenu_StationSetup = 2131231061;
			
			public const int MainMenu_StationSetupSettings = 2131231062;
			
			public const int MainMenu_Survey = 2131231063;
			
			public const int MainMenu_TransferCoord = 2131231064;
			
			public const int MainMenu_Utility = 2131231065;
			
			public const int MainMenu_XSectionRadialCoord = 2131231066;
			
			public const int MainMenu_XSectionRadialCoordGNSS = 2131231067;
			
			public const int MainMenu_XSectionRadialHight = 2131231068;
			
			public const int MainMenu_XSectionRadialRoad = 2131231069;
			
			public const int MainMenu_XSectionRadialRoadGNSS = 2131231070;
			
			public const int MainMenu_XSectionRadialSettings = 2131231071;
			
			public const int MeasureList_GNSS = 2131231080;
			
			public const int MeasureList_TS = 2131231081;
			
			public const int Measure_BtnNonPrism = 2131231072;
			
			public const int Measure_BtnPrism = 2131231073;
			
			public const int Measure_Colon = 2131231074;
			
			public const int Measure_ColonCorr = 2131231075;
			
			public const int Measure_ColonSDAve = 2131231076;
			
			public const int Measure_HeightTarget = 2131231077;
			
			public const int Measure_PrismPrm = 2131231078;
			
			public const int Measure_Sigma = 2131231079;
			
			public const int Menu_AutoLock = 2131231082;
			
			public const int Menu_Bubble = 2131231083;
			
			public const int Menu_JoyStick = 2131231084;
			
			public const int Menu_LaserPointer = 2131231085;
			
			public const int Menu_ReticleLight = 2131231086;
			
			public const int Menu_Search = 2131231087;
			
			public const int Menu_TrackLight = 2131231088;
			
			public const int Menu_TSMode = 2131231089;
			
			public const int Menu_Turn = 2131231090;
			
			public const int navigation_empty_icon = 2131231091;
			
			public const int BellerioLogo = 2131231092;
			
			public const int notification_action_background = 2131231093;
			
			public const int notification_bg = 2131231094;
			
			public const int notification_bg_low = 2131231095;
			
			public const int notification_bg_low_normal = 2131231096;
			
			public const int notification_bg_low_pressed = 2131231097;
			
			public const int notification_bg_normal = 2131231098;
			
			public const int notification_bg_normal_pressed = 2131231099;
			
			public const int notification_icon_background = 2131231100;
			
			public const int notification_template_icon_bg = 2131231101;
			
			public const int notification_template_icon_low_bg = 2131231102;
			
			public const int notification_tile_bg = 2131231103;
			
			public const int notify_panel_notification_icon_bg = 2131231104;
			
			public const int ObservationCollectionData = 2131231105;
			
			public const int ObservationData = 2131231106;
			
			public const int ObservationFormControl = 2131231107;
			
			public const int ObservationFormCtrl_ControlData = 2131231108;
			
			public const int ObservationFormCtrl_RegioData = 2131231109;
			
			public const int ObservationFormCtrl_UserData = 2131231110;
			
			public const int ObservationGNSSData = 2131231111;
			
			public const int ObservationTsuikai = 2131231112;
			
			public const int ObservationXSectionData = 2131231113;
			
			public const int OfsAngle = 2131231114;
			
			public const int OfsColumnCenterCalc = 2131231115;
			
			public const int OfsColumnCenterSight2 = 2131231116;
			
			public const int PointGreen = 2131231117;
			
			public const int PointRed = 2131231118;
			
			public const int PointYellow = 2131231119;
			
			public const int Prism = 2131231120;
			
			public const int R12i = 2131231121;
			
			public const int R12i_Bottom = 2131231122;
			
			public const int R12i_Bottom1 = 2131231123;
			
			public const int R12i_Calib = 2131231124;
			
			public const int R12i_Down = 2131231125;
			
			public const int R12i_Head = 2131231126;
			
			public const int R12i_icon = 2131231127;
			
			public const int R12i_Left = 2131231128;
			
			public const int R12i_Right = 2131231129;
			
			public const int Rotation = 2131231130;
			
			public const int Skyplot0 = 2131231131;
			
			public const int Skyplot15 = 2131231132;
			
			public const int Skyplot30 = 2131231133;
			
			public const int SlidingTabBackground = 2131231134;
			
			public const int splash = 2131231135;
			
			public const int StakeArrowBack = 2131231136;
			
			public const int StakeArrowDown = 2131231137;
			
			public const int StakeArrowFront = 2131231138;
			
			public const int StakeArrowLeft = 2131231139;
			
			public const int StakeArrowRight = 2131231140;
			
			public const int StakeArrowUp = 2131231141;
			
			public const int StakeoutAngleDist = 2131231142;
			
			public const int StakeoutArcGNSS = 2131231143;
			
			public const int StakeoutCoord = 2131231144;
			
			public const int StakeoutCoordList = 2131231145;
			
			public const int StakeoutCoordPoint = 2131231146;
			
			public const int StakeoutCorner = 2131231147;
			
			public const int StakeoutDivision = 2131231148;
			
			public const int StakeoutDivisionArc = 2131231149;
			
			public const int StakeoutDivisionRadius = 2131231150;
			
			public const int StakeoutOffset = 2131231151;
			
			public const int StakeoutRoad = 2131231152;
			
			public const int StakeoutRoadList = 2131231153;
			
			public const int StakeoutRoadPoint = 2131231154;
			
			public const int StationBaseXYZ = 2131231155;
			
			public const int StationBenchmark = 2131231156;
			
			public const int StationBSCheck = 2131231157;
			
			public const int StationKnown = 2131231158;
			
			public const int StationKnownLine = 2131231159;
			
			public const int StationResectionPoints = 2131231160;
			
			public const int StationZeroSet = 2131231161;
			
			public const int StatusBar_Batt0 = 2131231162;
			
			public const int StatusBar_Batt1 = 2131231163;
			
			public const int StatusBar_Batt2 = 2131231164;
			
			public const int StatusBar_Batt3 = 2131231165;
			
			public const int StatusBar_Batt4 = 2131231166;
			
			public const int StatusBar_Batt5 = 2131231167;
			
			public const int StatusBar_BattAC = 2131231168;
			
			public const int StatusBar_BtConnected = 2131231169;
			
			public const int StatusBar_BtNotConnected = 2131231170;
			
			public const int StatusBar_Connection_Disconnected = 2131231171;
			
			public const int StatusBar_Connection_Lost = 2131231172;
			
			public const int StatusBar_GNSSConnection_Lost = 2131231173;
			
			public const int StatusBar_LaserPointer_Off = 2131231174;
			
			public const int StatusBar_LaserPointer_On = 2131231175;
			
			public const int StatusBar_SearchLock_Lock = 2131231176;
			
			public const int StatusBar_SearchLock_Off = 2131231177;
			
			public const int StatusBar_SearchLock_Search1 = 2131231178;
			
			public const int StatusBar_SearchLock_Search2 = 2131231179;
			
			public const int StatusBar_SearchLock_Search3 = 2131231180;
			
			public const int StatusBar_SearchLock_Search4 = 2131231181;
			
			public const int StatusBar_SearchLock_Search5 = 2131231182;
			
			public const int StatusBar_SearchLock_Search6 = 2131231183;
			
			public const int StatusBar_SearchLock_Search7 = 2131231184;
			
			public const int StatusBar_SearchLock_Search8 = 2131231185;
			
			public const int StatusBar_SearchLock_Unlock1 = 2131231186;
			
			public const int StatusBar_SearchLock_Unlock2 = 2131231187;
			
			public const int StatusBar_Tilt_Moving = 2131231188;
			
			public const int StatusBar_Tilt_Off = 2131231189;
			
			public const int StatusBar_Tilt_Stable = 2131231190;
			
			public const int StatusBar_Tilt_Stable1 = 2131231191;
			
			public const int StatusBar_TrackLight_Off = 2131231192;
			
			public const int StatusBar_TrackLight_On = 2131231193;
			
			public const int SurveyAsBuilt = 2131231194;
			
			public const int SurveyAsBuiltGNSS = 2131231195;
			
			public const int SurveyBasicMeasure = 2131231196;
			
			public const int SurveyBasicMeasureGNSS = 2131231197;
			
			public const int SurveyFormCtrl = 2131231198;
			
			public const int SurveyFormCtrlGNSS = 2131231199;
			
			public const int SurveyInspectorCheck = 2131231200;
			
			public const int SurveyInspectorCheckGNSS = 2131231201;
			
			public const int SurveyOffsetArc = 2131231202;
			
			public const int SurveyOffsetArcGNSS = 2131231203;
			
			public const int SurveyOffsetLine = 2131231204;
			
			public const int SurveyOffsetLineGNSS = 2131231205;
			
			public const int SurveyRDMContinue = 2131231206;
			
			public const int SurveyRDMContinueGNSS = 2131231207;
			
			public const int SurveyRDMRadial = 2131231208;
			
			public const int SurveyRDMRadialGNSS = 2131231209;
			
			public const int SurveyREM = 2131231210;
			
			public const int SurveyRemote = 2131231211;
			
			public const int SurveyRemoteGNSS = 2131231212;
			
			public const int SurveySlope = 2131231213;
			
			public const int SurveyTsuikai = 2131231214;
			
			public const int SurveyXSection = 2131231215;
			
			public const int SurveyXSectionGNSS = 2131231216;
			
			public const int TabBackground = 2131231217;
			
			public const int Targetpo = 2131231218;
			
			public const int TextColor = 2131231219;
			
			public const int Title = 2131231220;
			
			public const int tooltip_frame_dark = 2131231221;
			
			public const int tooltip_frame_light = 2131231222;
			
			public const int brimeto = 2131231223;
			
			public const int TS = 2131231224;
			
			public const int btn_minus = 2131231225;
			
			public const int btn_plus = 2131231226;
			
			public const int bubblecircle_TiltAdjust_NG = 2131231227;
			
			public const int bubblecircle_TiltAdjust_NG1 = 2131231228;
			
			public const int calibrationstep1 = 2131231229;
			
			public const int calibrationstep2 = 2131231230;
			
			public const int calibrationstep3 = 2131231231;
			
			public const int calibrationstep5 = 2131231232;
			
			public const int calibrationstep8 = 2131231233;
			
			public const int calibrationstep9 = 2131231234;
			
			public const int color_tabhost = 2131231235;
			
			public const int compass_circle = 2131231236;
			
			public const int ic_menu_stop = 2131231237;
			
			public const int ic_msr_traking_prism_white = 2131231238;
			
			public const int ic_msr_traking_reflectorless_white = 2131231239;
			
			public const int icon_blank = 2131231240;
			
			public const int icon_status_activeSarch_lock = 2131231241;
			
			public const int icon_status_activeSarch_move = 2131231242;
			
			public const int icon_status_activeSarch_off = 2131231243;
			
			public const int icon_status_bluetooth = 2131231244;
			
			public const int icon_status_connectOnline = 2131231245;
			
			public const int icon_status_laser_off = 2131231246;
			
			public const int icon_status_laser_on = 2131231247;
			
			public const int icon_status_power_0 = 2131231248;
			
			public const int icon_status_power_1 = 2131231249;
			
			public const int icon_status_power_2 = 2131231250;
			
			public const int icon_status_power_3 = 2131231251;
			
			public const int icon_status_power_4 = 2131231252;
			
			public const int icon_status_power_5 = 2131231253;
			
			public const int icon_status_power_ac = 2131231254;
			
			public const int icon_status_tilt_mix = 2131231255;
			
			public const int icon_status_tilt_movestop = 2131231256;
			
			public const int icon_status_tilt_off = 2131231257;
			
			public const int icon_status_tilt_on = 2131231258;
			
			public const int icon_status_trackLight_off = 2131231259;
			
			public const int icon_status_trackLight_on = 2131231260;
			
			public const int navi_arrow = 2131231261;
			
			public const int navi_arrow_north = 2131231262;
			
			public const int navi_center_circle = 2131231263;
			
			public const int navi_center_cross = 2131231264;
			
			public const int navi_center_diff = 2131231265;
			
			public const int navi_coordinate = 2131231266;
			
			public const int normal_green_line = 2131231267;
			
			public const int pic_gnss_bubble_board = 2131231268;
			
			public const int pic_gnss_bubble_board_red = 2131231269;
			
			public const int pic_gnss_bubble_stakeout_board = 2131231270;
			
			public const int pic_gnss_bubble_stakeout_board_red = 2131231271;
			
			public const int RTK_Correction = 2131231272;
			
			public const int StationMap_DirectionArrow = 2131231273;
			
			public const int verticalcalibrationsight = 2131231274;
			
			public const int warning_red_line = 2131231275;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
	}
}
#pragma warning restore 1591
