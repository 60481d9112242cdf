#pragma warning disable 1591

namespace ObveDex.Mobile.App
{
	// The Android resource ids that this library names; each keeps the value that the app's
	// generated resource class (MelteRex.Droid.Resource) gives it.
	public partial class Resource
	{
		
		public partial class Drawable
		{
			
			public const int AutoFocus = 2131230811;
			
			public const int BluetoothBad = 2131230815;
			
			public const int BluetoothExcellent = 2131230816;
			
			public const int BluetoothGood = 2131230817;
			
			public const int BluetoothRadioBridge = 2131230818;
			
			public const int Bubble_Cailb = 2131230819;
			
			public const int Bubble_CailbIMU = 2131230820;
			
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
			
			public const int CoordList = 2131230845;
			
			public const int Curve = 2131230846;
			
			public const int FCtrlGreen = 2131230854;
			
			public const int FCtrlRed = 2131230855;
			
			public const int FCtrlYellow = 2131230856;
			
			public const int ic_action_flag = 2131230858;
			
			public const int ic_action_nolimit = 2131230860;
			
			public const int ic_action_warning = 2131230861;
			
			public const int icon_antenna = 2131230864;
			
			public const int icon_app02 = 2131230866;
			
			public const int icon_bluetooth = 2131230884;
			
			public const int Icon_CoordBase = 2131230889;
			
			public const int Icon_CoordBaseGNSS = 2131230890;
			
			public const int Icon_CoordBM = 2131230891;
			
			public const int Icon_CoordCalc = 2131230892;
			
			public const int Icon_CoordObserve = 2131230894;
			
			public const int Icon_CoordPrime = 2131230895;
			
			public const int Icon_CoordSO = 2131230896;
			
			public const int Icon_CoordUndefined = 2131230898;
			
			public const int icon_GNSSSetting = 2131230910;
			
			public const int Icon_Job = 2131230911;
			
			public const int Icon_Job_Current = 2131230912;
			
			public const int Icon_Job_Reference = 2131230913;
			
			public const int icon_menu01 = 2131230935;
			
			public const int icon_menu02 = 2131230936;
			
			public const int icon_menu03 = 2131230937;
			
			public const int Icon_More = 2131230951;
			
			public const int Icon_PoleObserve = 2131230964;
			
			public const int Icon_RadioOff = 2131230966;
			
			public const int Icon_RadioOn = 2131230967;
			
			public const int icon_satellite = 2131230978;
			
			public const int Icon_Scale = 2131230979;
			
			public const int icon_serial = 2131230981;
			
			public const int icon_skyplot1_Large = 2131230984;
			
			public const int icon_skyplot2_Large = 2131230986;
			
			public const int icon_skyplot3_Large = 2131230988;
			
			public const int icon_skyplot4_Large = 2131230990;
			
			public const int Line = 2131231010;
			
			public const int MainMenu_AppSettings = 2131231012;
			
			public const int MainMenu_BatterRail = 2131231013;
			
			public const int MainMenu_Calibration2 = 2131231014;
			
			public const int MainMenu_Cogo = 2131231015;
			
			public const int MainMenu_CogoArea = 2131231016;
			
			public const int MainMenu_CogoCoord2Raw = 2131231017;
			
			public const int MainMenu_CogoIntersection = 2131231018;
			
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
			
			public const int MainMenu_RoadManager = 2131231057;
			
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
			
			public const int Measure_Colon = 2131231074;
			
			public const int Measure_ColonCorr = 2131231075;
			
			public const int Measure_ColonSDAve = 2131231076;
			
			public const int Measure_HeightTarget = 2131231077;
			
			public const int Measure_PrismPrm = 2131231078;
			
			public const int Measure_Sigma = 2131231079;
			
			public const int MeasureList_GNSS = 2131231080;
			
			public const int MeasureList_TS = 2131231081;
			
			public const int Menu_AutoLock = 2131231082;
			
			public const int Menu_Bubble = 2131231083;
			
			public const int Menu_JoyStick = 2131231084;
			
			public const int Menu_LaserPointer = 2131231085;
			
			public const int Menu_ReticleLight = 2131231086;
			
			public const int Menu_Search = 2131231087;
			
			public const int Menu_TrackLight = 2131231088;
			
			public const int Menu_Turn = 2131231090;
			
			public const int ObservationData = 2131231106;
			
			public const int ObservationFormControl = 2131231107;
			
			public const int ObservationFormCtrl_ControlData = 2131231108;
			
			public const int ObservationFormCtrl_RegioData = 2131231109;
			
			public const int ObservationFormCtrl_UserData = 2131231110;
			
			public const int ObservationGNSSData = 2131231111;
			
			public const int OfsAngle = 2131231114;
			
			public const int OfsColumnCenterCalc = 2131231115;
			
			public const int OfsColumnCenterSight2 = 2131231116;
			
			public const int PointGreen = 2131231117;
			
			public const int PointRed = 2131231118;
			
			public const int PointYellow = 2131231119;
			
			public const int Prism = 2131231120;
			
			public const int R12i_icon = 2131231127;
			
			public const int StakeArrowBack = 2131231136;
			
			public const int StakeArrowDown = 2131231137;
			
			public const int StakeArrowFront = 2131231138;
			
			public const int StakeArrowLeft = 2131231139;
			
			public const int StakeArrowRight = 2131231140;
			
			public const int StakeArrowUp = 2131231141;
			
			public const int StakeoutAngleDist = 2131231142;
			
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
			
			public const int StationBenchmark = 2131231156;
			
			public const int StationBSCheck = 2131231157;
			
			public const int StationKnown = 2131231158;
			
			public const int StationResectionPoints = 2131231160;
			
			public const int StationZeroSet = 2131231161;
			
			public const int StatusBar_Batt5 = 2131231167;
			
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
			
			public const int SurveyXSection = 2131231215;
			
			public const int SurveyXSectionGNSS = 2131231216;
			
			public const int Targetpo = 2131231218;
			
			public const int TS = 2131231224;
		}
		
		public partial class Raw
		{
			
			public const int AF_Completed = 2131492864;
			
			public const int AF_Start = 2131492865;
			
			public const int Attention = 2131492866;
			
			public const int chime = 2131492867;
			
			public const int Coarse = 2131492868;
			
			public const int Connected = 2131492869;
			
			public const int Decision = 2131492870;
			
			public const int end = 2131492871;
			
			public const int epo = 2131492872;
			
			public const int Fail = 2131492873;
			
			public const int pi = 2131492874;
			
			public const int Pic = 2131492875;
			
			public const int piron = 2131492876;
			
			public const int rec = 2131492877;
			
			public const int SKY_fix = 2131492882;
			
			public const int SKY_flt = 2131492883;
			
			public const int Spoken_losttarget = 2131492892;
			
			public const int stt = 2131492893;
			
			public const int Success = 2131492894;
			
			public const int Tap = 2131492895;
			
			public const int tilt = 2131492896;
			
			public const int tilterr = 2131492897;
			
			public const int VeryNear = 2131492898;
		}
	}
}
#pragma warning restore 1591
