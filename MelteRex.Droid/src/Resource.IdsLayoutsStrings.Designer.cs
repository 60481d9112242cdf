#pragma warning disable 1591

namespace MelteRex.Droid {
	
	
	public partial class Resource {
		
		public partial class Id {
			
			public const int action0 = 2131296275;
			
			public const int actions = 2131296293;
			
			public const int action_bar = 2131296276;
			
			public const int action_bar_activity_content = 2131296277;
			
			public const int action_bar_container = 2131296278;
			
			public const int action_bar_root = 2131296279;
			
			public const int action_bar_spinner = 2131296280;
			
			public const int action_bar_subtitle = 2131296281;
			
			public const int action_bar_title = 2131296282;
			
			public const int action_container = 2131296283;
			
			public const int action_context_bar = 2131296284;
			
			public const int action_divider = 2131296285;
			
			public const int action_image = 2131296286;
			
			public const int action_menu_divider = 2131296287;
			
			public const int action_menu_presenter = 2131296288;
			
			public const int action_mode_bar = 2131296289;
			
			public const int action_mode_bar_stub = 2131296290;
			
			public const int action_mode_close_button = 2131296291;
			
			public const int action_text = 2131296292;
			
			public const int activity_chooser_view_content = 2131296294;
			
			public const int add = 2131296295;
			
			public const int alertTitle = 2131296296;
			
			public const int all = 2131296297;
			
			public const int ALT = 2131296256;
			
			public const int always = 2131296298;
			
			public const int async = 2131296299;
			
			public const int auto = 2131296300;
			
			public const int battery = 2131296301;
			
			public const int beginning = 2131296302;
			
			public const int blocking = 2131296303;
			
			public const int bottom = 2131296304;
			
			public const int button1 = 2131296305;
			
			public const int button2 = 2131296306;
			
			public const int button3 = 2131296307;
			
			public const int buttonBack = 2131296308;
			
			public const int buttonBubble2 = 2131296309;
			
			public const int buttonBubbleOK = 2131296310;
			
			public const int buttonCancel = 2131296311;
			
			public const int buttonChange = 2131296312;
			
			public const int ButtonLicense = 2131296257;
			
			public const int buttonMsr = 2131296313;
			
			public const int buttonOK = 2131296314;
			
			public const int buttonPanel = 2131296315;
			
			public const int buttonSetting = 2131296316;
			
			public const int ButtonUpdate = 2131296258;
			
			public const int cadControl = 2131296317;
			
			public const int cancel_action = 2131296318;
			
			public const int center = 2131296319;
			
			public const int center_horizontal = 2131296320;
			
			public const int center_vertical = 2131296321;
			
			public const int checkbox = 2131296322;
			
			public const int chronometer = 2131296323;
			
			public const int clip_horizontal = 2131296324;
			
			public const int clip_vertical = 2131296325;
			
			public const int collapseActionView = 2131296326;
			
			public const int connection = 2131296327;
			
			public const int container = 2131296328;
			
			public const int contentPanel = 2131296329;
			
			public const int coordinator = 2131296330;
			
			public const int CTRL = 2131296259;
			
			public const int custom = 2131296331;
			
			public const int customPanel = 2131296332;
			
			public const int decor_content_parent = 2131296333;
			
			public const int default_activity_button = 2131296334;
			
			public const int design_bottom_sheet = 2131296335;
			
			public const int design_menu_item_action_area = 2131296336;
			
			public const int design_menu_item_action_area_stub = 2131296337;
			
			public const int design_menu_item_text = 2131296338;
			
			public const int design_navigation_view = 2131296339;
			
			public const int disableHome = 2131296340;
			
			public const int divider = 2131296341;
			
			public const int edit_query = 2131296342;
			
			public const int end = 2131296343;
			
			public const int end_padder = 2131296344;
			
			public const int enterAlways = 2131296345;
			
			public const int enterAlwaysCollapsed = 2131296346;
			
			public const int exitUntilCollapsed = 2131296347;
			
			public const int expanded_menu = 2131296349;
			
			public const int expand_activities_button = 2131296348;
			
			public const int fill = 2131296350;
			
			public const int fill_horizontal = 2131296351;
			
			public const int fill_vertical = 2131296352;
			
			public const int @fixed = 2131296353;
			
			public const int forever = 2131296354;
			
			public const int frameLayout = 2131296355;
			
			public const int framelayout = 2131296356;
			
			public const int FUNCTION = 2131296260;
			
			public const int ghost_view = 2131296357;
			
			public const int glinearLayoutDOP = 2131296358;
			
			public const int gridLayoutBottom = 2131296359;
			
			public const int gridLayoutImageUpDown = 2131296360;
			
			public const int gridLayoutRtkStatus = 2131296361;
			
			public const int gridLayoutStakeoutDiff = 2131296362;
			
			public const int gridLayoutStatus = 2131296363;
			
			public const int gridLayoutUpDownScale = 2131296364;
			
			public const int home = 2131296365;
			
			public const int homeAsUp = 2131296366;
			
			public const int icon = 2131296367;
			
			public const int icon_group = 2131296368;
			
			public const int ifRoom = 2131296369;
			
			public const int image = 2131296370;
			
			public const int imageAntenna = 2131296371;
			
			public const int imageArrow = 2131296372;
			
			public const int imageBubble = 2131296373;
			
			public const int imageBubbleStakeout = 2131296374;
			
			public const int imageBubbleX = 2131296375;
			
			public const int imageBubbleXY = 2131296376;
			
			public const int imageBubbleXYStakeout = 2131296377;
			
			public const int imageBubbleY = 2131296378;
			
			public const int imageCenter = 2131296379;
			
			public const int imageGALIREO = 2131296380;
			
			public const int imageGLONASS = 2131296381;
			
			public const int imageGPS = 2131296382;
			
			public const int imageHT = 2131296383;
			
			public const int imageLeft = 2131296384;
			
			public const int imagePrism = 2131296385;
			
			public const int imageQZSS = 2131296386;
			
			public const int imageRight = 2131296387;
			
			public const int imageRtkStatus = 2131296388;
			
			public const int imageSVs = 2131296389;
			
			public const int imageView1 = 2131296390;
			
			public const int imageView2 = 2131296391;
			
			public const int imageView3 = 2131296392;
			
			public const int imageView4 = 2131296393;
			
			public const int imageViewLine = 2131296394;
			
			public const int imageViewMinus = 2131296395;
			
			public const int imageViewNaviDir1 = 2131296396;
			
			public const int imageViewNaviDir2 = 2131296397;
			
			public const int imageViewNaviDir3 = 2131296398;
			
			public const int imageViewNaviDir4 = 2131296399;
			
			public const int imageViewPlus = 2131296400;
			
			public const int info = 2131296401;
			
			public const int italic = 2131296402;
			
			public const int item_touch_helper_previous_elevation = 2131296403;
			
			public const int JoyStickView = 2131296261;
			
			public const int largeLabel = 2131296404;
			
			public const int laser = 2131296405;
			
			public const int layout1 = 2131296406;
			
			public const int LayoutText = 2131296262;
			
			public const int left = 2131296407;
			
			public const int line1 = 2131296408;
			
			public const int line3 = 2131296409;
			
			public const int linearLayout = 2131296410;
			
			public const int linearLayout1 = 2131296411;
			
			public const int linearLayout2 = 2131296412;
			
			public const int linearLayout4 = 2131296413;
			
			public const int linearLayoutBubble = 2131296414;
			
			public const int linearLayoutBubbleLimit = 2131296415;
			
			public const int linearLayoutDiff = 2131296416;
			
			public const int linearLayoutDiffZ = 2131296417;
			
			public const int linearLayoutRtkStatus = 2131296418;
			
			public const int linearLayoutSattelite = 2131296419;
			
			public const int linearLayoutStatkeoutDiff = 2131296420;
			
			public const int listMode = 2131296421;
			
			public const int listView = 2131296422;
			
			public const int listViewTop = 2131296423;
			
			public const int list_item = 2131296424;
			
			public const int MapProperty = 2131296264;
			
			public const int masked = 2131296425;
			
			public const int measureSetting = 2131296426;
			
			public const int media_actions = 2131296427;
			
			public const int message = 2131296428;
			
			public const int META = 2131296263;
			
			public const int middle = 2131296429;
			
			public const int mini = 2131296430;
			
			public const int multiply = 2131296431;
			
			public const int MyButton = 2131296265;
			
			public const int MyCustomView = 2131296266;
			
			public const int navigation_header_container = 2131296432;
			
			public const int never = 2131296433;
			
			public const int none = 2131296434;
			
			public const int normal = 2131296435;
			
			public const int NorthControl = 2131296267;
			
			public const int notification_background = 2131296436;
			
			public const int notification_main_column = 2131296437;
			
			public const int notification_main_column_container = 2131296438;
			
			public const int pager = 2131296439;
			
			public const int parallax = 2131296440;
			
			public const int parentPanel = 2131296441;
			
			public const int parent_matrix = 2131296442;
			
			public const int pin = 2131296443;
			
			public const int popview = 2131296444;
			
			public const int progressbar = 2131296448;
			
			public const int progressBar = 2131296445;
			
			public const int progress_circular = 2131296446;
			
			public const int progress_horizontal = 2131296447;
			
			public const int radio = 2131296449;
			
			public const int radioGroup1 = 2131296450;
			
			public const int realTabContent = 2131296451;
			
			public const int relativeLayoutHD = 2131296452;
			
			public const int relativeLayoutTop = 2131296453;
			
			public const int right = 2131296454;
			
			public const int right_icon = 2131296455;
			
			public const int right_side = 2131296456;
			
			public const int save_image_matrix = 2131296457;
			
			public const int save_non_transition_alpha = 2131296458;
			
			public const int save_scale_type = 2131296459;
			
			public const int ScaleControl = 2131296270;
			
			public const int screen = 2131296460;
			
			public const int scroll = 2131296461;
			
			public const int scrollable = 2131296465;
			
			public const int scrollIndicatorDown = 2131296462;
			
			public const int scrollIndicatorUp = 2131296463;
			
			public const int scrollView = 2131296464;
			
			public const int search_badge = 2131296466;
			
			public const int search_bar = 2131296467;
			
			public const int search_button = 2131296468;
			
			public const int search_close_btn = 2131296469;
			
			public const int search_edit_frame = 2131296470;
			
			public const int search_go_btn = 2131296471;
			
			public const int search_mag_icon = 2131296472;
			
			public const int search_plate = 2131296473;
			
			public const int search_src_text = 2131296474;
			
			public const int search_voice_btn = 2131296475;
			
			public const int select_dialog_listview = 2131296476;
			
			public const int SHIFT = 2131296268;
			
			public const int shortcut = 2131296477;
			
			public const int showCustom = 2131296478;
			
			public const int showHome = 2131296479;
			
			public const int showTitle = 2131296480;
			
			public const int sliding_tabs = 2131296481;
			
			public const int smallLabel = 2131296482;
			
			public const int snackbar_action = 2131296483;
			
			public const int snackbar_text = 2131296484;
			
			public const int snap = 2131296485;
			
			public const int spacer = 2131296486;
			
			public const int spinner = 2131296487;
			
			public const int SpinnerDropDownItem = 2131296271;
			
			public const int SpinnerItem = 2131296272;
			
			public const int split_action_bar = 2131296488;
			
			public const int src_atop = 2131296489;
			
			public const int src_in = 2131296490;
			
			public const int src_over = 2131296491;
			
			public const int start = 2131296492;
			
			public const int statusBar = 2131296493;
			
			public const int status_bar_latest_event_content = 2131296494;
			
			public const int submenuarrow = 2131296495;
			
			public const int submit_area = 2131296496;
			
			public const int switchCorrection = 2131296497;
			
			public const int SYM = 2131296269;
			
			public const int tabMode = 2131296498;
			
			public const int tag_transition_group = 2131296499;
			
			public const int target = 2131296500;
			
			public const int text = 2131296501;
			
			public const int text2 = 2131296502;
			
			public const int textAntenna = 2131296503;
			
			public const int textData = 2131296504;
			
			public const int textGALIREO = 2131296505;
			
			public const int textGLONASS = 2131296506;
			
			public const int textGPS = 2131296507;
			
			public const int textHDOPTitle = 2131296508;
			
			public const int textHT = 2131296509;
			
			public const int textIMU = 2131296510;
			
			public const int textInfo = 2131296511;
			
			public const int textinput_counter = 2131296554;
			
			public const int textinput_error = 2131296555;
			
			public const int textMain = 2131296512;
			
			public const int textMinimumAngle = 2131296513;
			
			public const int textPDOP = 2131296514;
			
			public const int textPDOPTitle = 2131296515;
			
			public const int textPrecisionHorizontal = 2131296516;
			
			public const int textPrecisionVertical = 2131296517;
			
			public const int textPrism = 2131296518;
			
			public const int textPtName = 2131296519;
			
			public const int textPtTitle = 2131296520;
			
			public const int textQZSS = 2131296521;
			
			public const int textRtkInfo = 2131296522;
			
			public const int textRtkStatus = 2131296523;
			
			public const int TextScale = 2131296273;
			
			public const int textSpacerNoButtons = 2131296525;
			
			public const int textSpacerNoTitle = 2131296526;
			
			public const int textStakeoutDx = 2131296527;
			
			public const int textStakeoutDxTitle = 2131296528;
			
			public const int textStakeoutDy = 2131296529;
			
			public const int textStakeoutDyTitle = 2131296530;
			
			public const int textStakeoutDz = 2131296531;
			
			public const int textStakeoutDzTitle = 2131296532;
			
			public const int textStakeoutHD = 2131296533;
			
			public const int textStep = 2131296534;
			
			public const int textSub = 2131296535;
			
			public const int textSVs = 2131296524;
			
			public const int textTitle = 2131296536;
			
			public const int textTitleMessage = 2131296537;
			
			public const int textVDOPTitle = 2131296538;
			
			public const int textViewbuild = 2131296552;
			
			public const int textViewHA = 2131296539;
			
			public const int textViewIMUState = 2131296540;
			
			public const int textViewLimit = 2131296541;
			
			public const int textViewNorthAngle = 2131296542;
			
			public const int textViewPakege = 2131296543;
			
			public const int textViewScale1 = 2131296544;
			
			public const int textViewScale2 = 2131296545;
			
			public const int textViewState = 2131296546;
			
			public const int textViewStateStakeout = 2131296547;
			
			public const int textViewVA = 2131296548;
			
			public const int textViewVersion = 2131296549;
			
			public const int textViewX = 2131296550;
			
			public const int textViewY = 2131296551;
			
			public const int text_input_password_toggle = 2131296553;
			
			public const int tilt = 2131296556;
			
			public const int time = 2131296557;
			
			public const int title = 2131296558;
			
			public const int titleDividerNoCustom = 2131296559;
			
			public const int Title_png = 2131296274;
			
			public const int title_template = 2131296560;
			
			public const int togglebutton = 2131296561;
			
			public const int toolbar = 2131296562;
			
			public const int top = 2131296563;
			
			public const int topPanel = 2131296564;
			
			public const int touch_outside = 2131296565;
			
			public const int trackLight = 2131296566;
			
			public const int transition_current_scene = 2131296567;
			
			public const int transition_layout_save = 2131296568;
			
			public const int transition_position = 2131296569;
			
			public const int transition_scene_layoutid_cache = 2131296570;
			
			public const int transition_transform = 2131296571;
			
			public const int uniform = 2131296572;
			
			public const int up = 2131296573;
			
			public const int useLogo = 2131296574;
			
			public const int view = 2131296575;
			
			public const int view1 = 2131296576;
			
			public const int view2 = 2131296577;
			
			public const int viewLeftRtkStatus = 2131296578;
			
			public const int viewUnderSattelite = 2131296579;
			
			public const int view_offset_helper = 2131296580;
			
			public const int visible = 2131296581;
			
			public const int webView = 2131296582;
			
			public const int withText = 2131296583;
			
			public const int wrap_content = 2131296584;
			
			public const int Base_ButtonOk = 2131296585;
			
			public const int BaseSlidingTabLayout = 2131296586;
			
			public const int BaseViewPager = 2131296587;
			
			public const int btMainMSR = 2131296588;
			
			public const int btn_license = 2131296590;
			
			public const int btn_update = 2131296591;
			
			public const int btnUtilityMiddle = 2131296592;
			
			public const int btnUtilityRange = 2131296593;
			
			public const int button_Ok = 2131296594;
			
			public const int ButtonCancel = 2131296595;
			
			public const int ButtonChange = 2131296596;
			
			public const int buttonOk = 2131296598;
			
			public const int ButtonOK = 2131296599;
			
			public const int editHT = 2131296602;
			
			public const int editPointName = 2131296603;
			
			public const int editPrism = 2131296604;
			
			public const int Frag_BaseDependOS_Button_Center = 2131296605;
			
			public const int Frag_BaseDependOS_Button_Left = 2131296606;
			
			public const int Frag_BaseDependOS_Button_OK = 2131296607;
			
			// The GNSS measuring screens set their OK up as btMainOK and switch it as Frag_BaseDependOS_Button_OK.
			public const int btMainOK = Frag_BaseDependOS_Button_OK;
			
			// The TS measuring screens (MeasureTsLayout) set their OK and measure buttons up as buttonY and buttonX and switch them
			// also as Frag_BaseDependOS_Button_OK (EnabledButtonOK) and btMainMSR (EnabledButtonMsr).
			public const int buttonX = btMainMSR;
			
			public const int buttonY = Frag_BaseDependOS_Button_OK;
			
			public const int Frag_BaseDependOS_CadControl = 2131296608;
			
			public const int Frag_BaseDependOS_Divider = 2131296609;
			
			public const int Frag_BaseDependOS_ListView = 2131296610;
			
			public const int Frag_BaseDependOS_ListViewTop = 2131296611;
			
			public const int Frag_BaseDependOS_MAP_DirectionImageView_Direction = 2131296612;
			
			public const int Frag_BaseDependOS_MAP_ImageView_MapProperty = 2131296613;
			
			public const int Frag_BaseDependOS_MAP_ImageView_Scale = 2131296614;
			
			public const int Frag_BaseDependOS_MAP_TextView_Scale = 2131296615;
			
			public const int Frag_BaseDependOS_View_PopMenu = 2131296616;
			
			public const int FrameLayout = 2131296617;
			
			public const int gridLayout2 = 2131296618;
			
			public const int ImageBubbleX = 2131296619;
			
			public const int ImageBubbleXY = 2131296620;
			
			public const int ImageBubbleY = 2131296621;
			
			public const int imageGALILEO = 2131296622;
			
			public const int imageIconHT = 2131296623;
			
			public const int imageIconPrism = 2131296624;
			
			public const int ImageRtkStatus = 2131296625;
			
			public const int imageSkyplot = 2131296626;
			
			public const int ImageSVs = 2131296627;
			
			public const int imageUtilityTiltCalibrationBubbleXY = 2131296628;
			
			public const int imageview_center = 2131296629;
			
			public const int imageview_left = 2131296630;
			
			public const int imageview_right = 2131296631;
			
			public const int ImageViewBubble = 2131296632;
			
			public const int ImageViewBubbleXY = 2131296633;
			
			public const int ImageViewMechanicalMisalignmentArrow = 2131296634;
			
			public const int ImageViewMechanicalMisalignmentCalibration = 2131296635;
			
			public const int imgAntennaHeight = 2131296636;
			
			public const int imgBubbleStatusXYMeasure = 2131296637;
			
			public const int imgBubbleStatusXYStakeout = 2131296638;
			
			public const int joystickTouch = 2131296639;
			
			public const int labelUtilityTiltCalibrationState = 2131296640;
			
			public const int layout_LockAndGo_Image = 2131296641;
			
			public const int layout_statusbar_batteryIv = 2131296642;
			
			public const int layout_statusbar_deviceconnectIv = 2131296643;
			
			public const int layout_statusbar_laserpointerIv = 2131296644;
			
			public const int layout_statusbar_targetIv = 2131296645;
			
			public const int layout_statusbar_tiltIv = 2131296646;
			
			public const int layout_statusbar_trackLightIv = 2131296647;
			
			public const int layout_webview_Webview = 2131296648;
			
			public const int layoutMeasureSetting = 2131296649;
			
			public const int lblBibbleStatusY = 2131296650;
			
			public const int lblBubbleStatusX = 2131296651;
			
			public const int lblCailbStateMeasure = 2131296652;
			
			public const int lblCailbStateStakeout = 2131296653;
			
			public const int lblGALILEO = 2131296654;
			
			public const int lblGLONASS = 2131296655;
			
			public const int lblGPS = 2131296656;
			
			public const int lblMaskAngle = 2131296657;
			
			public const int lblQZSS = 2131296658;
			
			public const int lblStagOutDx = 2131296659;
			
			public const int lblStagOutDy = 2131296660;
			
			public const int lblStagOutDz = 2131296661;
			
			public const int linear_layout_eventborder = 2131296662;
			
			public const int linear_layout_eventborder_limit = 2131296663;
			
			public const int linear_layout_info_stakeout = 2131296664;
			
			public const int Main_content = 2131296665;
			
			public const int Measure_Button_MSR = 2131296666;
			
			public const int Measure_Button_OK = 2131296667;
			
			public const int Measure_EditText_PointName = 2131296668;
			
			public const int Measure_GridLayout_MeasureSetting = 2131296669;
			
			public const int Measure_ImageView_Antenna = 2131296670;
			
			public const int Measure_ImageView_GNSS = 2131296671;
			
			public const int Measure_ImageView_SVs = 2131296672;
			
			public const int Measure_TextView_AntennaHeight = 2131296673;
			
			public const int Measure_TextView_GNSS_Info = 2131296674;
			
			public const int Measure_TextView_GNSS_RTKStatus = 2131296675;
			
			public const int Measure_TextView_PDOP = 2131296676;
			
			public const int Measure_TextView_PrecisionHorizontal = 2131296677;
			
			public const int Measure_TextView_PrecisionVertical = 2131296678;
			
			public const int Measure_TextView_SVs = 2131296679;
			
			public const int Measure_ViewPager_Notch = 2131296680;
			
			public const int Module_Content_Fragment = 2131296681;
			
			public const int pbMeasureTitle = 2131296682;
			
			public const int poseHA = 2131296683;
			
			public const int poseVA = 2131296684;
			
			public const int ProgressBar = 2131296685;
			
			public const int progressBar1 = 2131296686;
			
			public const int quitButton = 2131296687;
			
			public const int RealTabContent = 2131296688;
			
			public const int realtabcontent = 2131296689;
			
			public const int SelectImageSymbol = 2131296690;
			
			public const int SelectItemText = 2131296691;
			
			public const int sidePagerIcon = 2131296692;
			
			public const int sidePagerLabel = 2131296693;
			
			public const int stakeoutNaviCenterCircle = 2131296694;
			
			public const int stakeoutNaviCenterObserver = 2131296695;
			
			public const int stakeoutNaviDir = 2131296696;
			
			public const int stakeoutNaviDir_n = 2131296697;
			
			public const int stakeoutNaviImage = 2131296698;
			
			public const int stakeoutScaleMinus = 2131296699;
			
			public const int stakeoutScalePlus = 2131296700;
			
			public const int statusbar = 2131296701;
			
			public const int surveyImageTiltSensorCalibrationBubble = 2131296702;
			
			public const int switchTilt = 2131296703;
			
			public const int text_build = 2131296704;
			
			public const int text_pakage = 2131296705;
			
			public const int text_version = 2131296706;
			
			public const int textBubbleX = 2131296707;
			
			public const int textBubbleY = 2131296708;
			
			public const int textPointName = 2131296709;
			
			public const int textState = 2131296710;
			
			public const int textUtilityTiltCalibrationStepInfo = 2131296711;
			
			public const int textView1 = 2131296712;
			
			public const int textView3 = 2131296713;
			
			public const int textView4 = 2131296714;
			
			public const int textview_data = 2131296715;
			
			public const int textView_limit = 2131296716;
			
			public const int textview_main = 2131296717;
			
			public const int textview_sub = 2131296718;
			
			public const int TextViewBubbleLimit = 2131296719;
			
			public const int textViewDiffCoordE_p = 2131296720;
			
			public const int textViewDiffCoordETitle_p = 2131296721;
			
			public const int textViewDiffCoordN_p = 2131296722;
			
			public const int textViewDiffCoordNTitle_p = 2131296723;
			
			public const int textViewDiffCoordZ_p = 2131296724;
			
			public const int textViewDiffCoordZTitle_p = 2131296725;
			
			public const int textViewHorDistance_p = 2131296726;
			
			public const int TextViewIMU = 2131296727;
			
			public const int TextViewInfo = 2131296728;
			
			public const int textViewItemInfo = 2131296729;
			
			public const int textViewItemValue1 = 2131296730;
			
			public const int textViewItemValue2 = 2131296731;
			
			public const int TextViewState = 2131296732;
			
			public const int textViewStep = 2131296733;
			
			public const int TextViewStep = 2131296734;
			
			public const int TextViewX = 2131296735;
			
			public const int TextViewY = 2131296736;
			
			public const int textX = 2131296737;
			
			public const int textY = 2131296738;
			
			public const int Title_Measure_TextView_Label_PointName = 2131296739;
			
			public const int Title_Measure_TextView_OldTerminalTitle = 2131296740;
			
			public const int TitleMessage = 2131296741;
			
			public const int txtAntennaHeight = 2131296742;
			
			public const int txtBubbleSolutionMeasureTitle = 2131296743;
			
			public const int txtBubbleSolutionStakeoutTitle = 2131296744;
			
			public const int txtIMUState = 2131296745;
			
			public const int txtPDOP = 2131296746;
			
			public const int txtPointName = 2131296747;
			
			public const int txtPrecisionHorizontal = 2131296748;
			
			public const int txtPrecisionVertical = 2131296749;
			
			public const int txtRtkInfo = 2131296750;
			
			public const int txtRtkStatus = 2131296751;
			
			public const int txtStagOutDx = 2131296752;
			
			public const int txtStagOutDy = 2131296753;
			
			public const int txtStagOutDz = 2131296754;
			
			public const int txtSVs = 2131296755;
			
			public const int txtUtilityGeneralCurrentValue_Alignment = 2131296756;
			
			public const int txtUtilityGeneralCurrentValue_BubbleLimit = 2131296757;
			
			public const int txtUtilityGeneralCurrentValue_X = 2131296758;
			
			public const int txtUtilityGeneralCurrentValue_Y = 2131296759;
			
			public const int Utility_Compass_Field = 2131296760;
			
			public const int Utility_Compass_NorthAngle = 2131296761;
			
			public const int viewPager = 2131296762;
			
			public const int viewpager_measurement = 2131296763;
			
			public const int web_view = 2131296764;
			
			public const int widget_spinner = 2131296765;
			
			public const int widget_switch = 2131296766;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Color {
			
			public const int color_item_txt = 2130968576;
			
			public const int textview_color = 2130968577;
			
			private Color() {
			}
		}
		
		public partial class Mipmap {
			
			public const int HIcon2_Off_L2C = 2131623936;
			
			public const int HIcon2_On_Galileo = 2131623937;
			
			public const int HIcon2_On_Glonass = 2131623938;
			
			public const int HIcon2_On_L2C = 2131623939;
			
			public const int HIcon2_On_QZSS = 2131623940;
			
			public const int SkyPlot2D_Map_00 = 2131623941;
			
			public const int SkyPlot2D_Map_15 = 2131623942;
			
			public const int SkyPlot2D_Map_30 = 2131623943;
			
			private Mipmap() {
			}
		}
		
		public partial class Integer {
			
			public const int abc_config_activityDefaultDur = 2131361792;
			
			public const int abc_config_activityShortDur = 2131361793;
			
			public const int app_bar_elevation_anim_duration = 2131361794;
			
			public const int bottom_sheet_slide_duration = 2131361795;
			
			public const int cancel_button_image_alpha = 2131361796;
			
			public const int config_tooltipAnimTime = 2131361797;
			
			public const int design_snackbar_text_max_lines = 2131361798;
			
			public const int hide_password_duration = 2131361799;
			
			public const int show_password_duration = 2131361800;
			
			public const int status_bar_notification_info_maxnum = 2131361801;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Layout {
			
			public const int abc_action_bar_title_item = 2131427328;
			
			public const int abc_action_bar_up_container = 2131427329;
			
			public const int abc_action_menu_item_layout = 2131427330;
			
			public const int abc_action_menu_layout = 2131427331;
			
			public const int abc_action_mode_bar = 2131427332;
			
			public const int abc_action_mode_close_item_material = 2131427333;
			
			public const int abc_activity_chooser_view = 2131427334;
			
			public const int abc_activity_chooser_view_list_item = 2131427335;
			
			public const int abc_alert_dialog_button_bar_material = 2131427336;
			
			public const int abc_alert_dialog_material = 2131427337;
			
			public const int abc_alert_dialog_title_material = 2131427338;
			
			public const int abc_dialog_title_material = 2131427339;
			
			public const int abc_expanded_menu_layout = 2131427340;
			
			public const int abc_list_menu_item_checkbox = 2131427341;
			
			public const int abc_list_menu_item_icon = 2131427342;
			
			public const int abc_list_menu_item_layout = 2131427343;
			
			public const int abc_list_menu_item_radio = 2131427344;
			
			public const int abc_popup_menu_header_item_layout = 2131427345;
			
			public const int abc_popup_menu_item_layout = 2131427346;
			
			public const int abc_screen_content_include = 2131427347;
			
			public const int abc_screen_simple = 2131427348;
			
			public const int abc_screen_simple_overlay_action_mode = 2131427349;
			
			public const int abc_screen_toolbar = 2131427350;
			
			public const int abc_search_dropdown_item_icons_2line = 2131427351;
			
			public const int abc_search_view = 2131427352;
			
			public const int abc_select_dialog_material = 2131427353;
			
			public const int BiasCalibrationStyle = 2131427354;
			
			public const int BubbleStyle = 2131427355;
			
			public const int CalibrationStyle = 2131427356;
			
			public const int CommonStyle = 2131427357;
			
			public const int Compass = 2131427358;
			
			public const int design_bottom_navigation_item = 2131427359;
			
			public const int design_bottom_sheet_dialog = 2131427360;
			
			public const int design_layout_snackbar = 2131427361;
			
			public const int design_layout_snackbar_include = 2131427362;
			
			public const int design_layout_tab_icon = 2131427363;
			
			public const int design_layout_tab_text = 2131427364;
			
			public const int design_menu_item_action_area = 2131427365;
			
			public const int design_navigation_item = 2131427366;
			
			public const int design_navigation_item_header = 2131427367;
			
			public const int design_navigation_item_separator = 2131427368;
			
			public const int design_navigation_item_subheader = 2131427369;
			
			public const int design_navigation_menu = 2131427370;
			
			public const int design_navigation_menu_item = 2131427371;
			
			public const int design_text_input_password_icon = 2131427372;
			
			public const int FragmentLayout = 2131427373;
			
			public const int IMUTiltSensorCalibration = 2131427374;
			
			public const int JoystickStyle = 2131427375;
			
			public const int ListItemContextMenu = 2131427376;
			
			public const int ListItemDetail = 2131427377;
			
			public const int ListItemDetailLarge = 2131427378;
			
			public const int ListItemEdit = 2131427379;
			
			public const int ListItemEditLarge = 2131427380;
			
			public const int ListItemImage = 2131427381;
			
			public const int ListItemListView = 2131427382;
			
			public const int ListItemListViewLarge = 2131427383;
			
			public const int ListItemMap = 2131427384;
			
			public const int ListItemMenu = 2131427385;
			
			public const int ListItemProgress = 2131427386;
			
			public const int ListItemSelect = 2131427387;
			
			public const int ListItemSelectLarge = 2131427388;
			
			public const int ListItemSelectSwitch = 2131427389;
			
			public const int ListItemSelectSwitchLarge = 2131427390;
			
			public const int ListItemTitle = 2131427391;
			
			public const int ListItemTitleLarge = 2131427392;
			
			public const int LockAndGoStyle = 2131427393;
			
			public const int Main = 2131427394;
			
			public const int MeasureDataContent = 2131427395;
			
			public const int MeasureDataContentGNSSStakeout = 2131427396;
			
			public const int MeasureLayout = 2131427397;
			
			public const int MeasureLayoutGNSS = 2131427398;
			
			public const int MechanicalMisalignmentCalibration = 2131427399;
			
			public const int notification_action = 2131427400;
			
			public const int notification_action_tombstone = 2131427401;
			
			public const int notification_media_action = 2131427402;
			
			public const int notification_media_cancel_action = 2131427403;
			
			public const int notification_template_big_media = 2131427404;
			
			public const int notification_template_big_media_custom = 2131427405;
			
			public const int notification_template_big_media_narrow = 2131427406;
			
			public const int notification_template_big_media_narrow_custom = 2131427407;
			
			public const int notification_template_custom_big = 2131427408;
			
			public const int notification_template_icon_group = 2131427409;
			
			public const int notification_template_lines_media = 2131427410;
			
			public const int notification_template_media = 2131427411;
			
			public const int notification_template_media_custom = 2131427412;
			
			public const int notification_template_part_chronometer = 2131427413;
			
			public const int notification_template_part_time = 2131427414;
			
			public const int PopupSpinerItemStyle = 2131427415;
			
			public const int ProgramInfo = 2131427416;
			
			public const int select_dialog_item_material = 2131427417;
			
			public const int select_dialog_multichoice_material = 2131427418;
			
			public const int select_dialog_singlechoice_material = 2131427419;
			
			public const int SideTabLayout = 2131427420;
			
			public const int SideTabWidgetLayout = 2131427421;
			
			public const int SideTabWidgetLayoutSmall = 2131427422;
			
			public const int SkyPlotStyle = 2131427423;
			
			public const int SlidingTabLayout = 2131427424;
			
			public const int SpinnerDropDownItemStyle = 2131427425;
			
			public const int SpinnerItemStyle = 2131427426;
			
			public const int SpinnerItemStyleLarge = 2131427427;
			
			public const int SpinnerItemText = 2131427428;
			
			public const int StatusBarLayout = 2131427429;
			
			public const int support_simple_spinner_dropdown_item = 2131427430;
			
			public const int TabLayout = 2131427431;
			
			public const int TiltSensorCalibration = 2131427432;
			
			public const int tooltip = 2131427433;
			
			public const int WebViewLayout = 2131427434;
			
			public const int About = 2131427435;
			
			public const int activity_utility_compass = 2131427436;
			
			public const int activity_utility_lock_and_go = 2131427437;
			
			public const int BaseDependOSFragment = 2131427438;
			
			public const int BaseTabHost = 2131427439;
			
			public const int BaseTabViewPager = 2131427440;
			
			public const int cell_checkbox = 2131427441;
			
			public const int cell_horizontal = 2131427442;
			
			public const int cell_imagelist = 2131427443;
			
			public const int cell_item_cad = 2131427444;
			
			public const int cell_item_select = 2131427445;
			
			public const int cell_item_select_vertical = 2131427446;
			
			public const int cell_item_spinner = 2131427447;
			
			public const int cell_item_spinner_vertical = 2131427448;
			
			public const int cell_item_string = 2131427449;
			
			public const int cell_item_string_image = 2131427450;
			
			public const int cell_item_string_spinner = 2131427451;
			
			public const int cell_item_string_spinner_vertical = 2131427452;
			
			public const int cell_item_switch = 2131427453;
			
			public const int cell_item_switch_triple = 2131427454;
			
			public const int cell_vertical = 2131427455;
			
			public const int cell_webview = 2131427456;
			
			public const int cellitem_topflabel = 2131427457;
			
			public const int control_layout_statusbar = 2131427458;
			
			public const int control_measure_data_item = 2131427459;
			
			public const int control_measure_data_item_stakeout_gnss = 2131427460;
			
			public const int control_side_tab = 2131427461;
			
			public const int fragment_joystick = 2131427462;
			
			public const int fragment_utility_calibration_imu = 2131427463;
			
			public const int fragment_utility_calibration_v23 = 2131427464;
			
			public const int HardwareControlGNSSSkyPlotMapView = 2131427465;
			
			public const int layout_webview = 2131427466;
			
			public const int list_dropdown_item = 2131427467;
			
			public const int list_dropdown_item_s = 2131427468;
			
			public const int list_spinner_dropdown_item = 2131427469;
			
			public const int MainLayout = 2131427470;
			
			public const int MainMenu_TabSheet = 2131427471;
			
			public const int Measure_RTKBaseGNSSView = 2131427472;
			
			public const int MeasurementGNSS = 2131427473;
			
			public const int MeasureTsLayout = 2131427474;
			
			public const int mechanicalmisalignmentcalibration = 2131427475;
			
			public const int select_list_item = 2131427476;
			
			public const int UtilitBubbleLayout = 2131427477;
			
			public const int UtilityBiasCalibration = 2131427478;
			
			public const int UtilityIMUTiltSensorCalibrationMainLayout = 2131427479;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Raw {
			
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
			
			public const int SKY_chime = 2131492878;
			
			public const int SKY_cnt = 2131492879;
			
			public const int SKY_end = 2131492880;
			
			public const int SKY_epo = 2131492881;
			
			public const int SKY_fix = 2131492882;
			
			public const int SKY_flt = 2131492883;
			
			public const int SKY_msg = 2131492884;
			
			public const int SKY_oul = 2131492885;
			
			public const int SKY_pic = 2131492886;
			
			public const int SKY_rec = 2131492887;
			
			public const int SKY_stt = 2131492888;
			
			public const int SKY_tilterr = 2131492889;
			
			public const int SKY_tiltoff = 2131492890;
			
			public const int SKY_tilton = 2131492891;
			
			public const int Spoken_losttarget = 2131492892;
			
			public const int stt = 2131492893;
			
			public const int Success = 2131492894;
			
			public const int Tap = 2131492895;
			
			public const int tilt = 2131492896;
			
			public const int tilterr = 2131492897;
			
			public const int VeryNear = 2131492898;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public partial class String {
			
			public const int abc_action_bar_home_description = 2131558403;
			
			public const int abc_action_bar_up_description = 2131558404;
			
			public const int abc_action_menu_overflow_description = 2131558405;
			
			public const int abc_action_mode_done = 2131558406;
			
			public const int abc_activitychooserview_choose_application = 2131558408;
			
			public const int abc_activity_chooser_view_see_all = 2131558407;
			
			public const int abc_capital_off = 2131558409;
			
			public const int abc_capital_on = 2131558410;
			
			public const int abc_font_family_body_1_material = 2131558411;
			
			public const int abc_font_family_body_2_material = 2131558412;
			
			public const int abc_font_family_button_material = 2131558413;
			
			public const int abc_font_family_caption_material = 2131558414;
			
			public const int abc_font_family_display_1_material = 2131558415;
			
			public const int abc_font_family_display_2_material = 2131558416;
			
			public const int abc_font_family_display_3_material = 2131558417;
			
			public const int abc_font_family_display_4_material = 2131558418;
			
			public const int abc_font_family_headline_material = 2131558419;
			
			public const int abc_font_family_menu_material = 2131558420;
			
			public const int abc_font_family_subhead_material = 2131558421;
			
			public const int abc_font_family_title_material = 2131558422;
			
			public const int abc_searchview_description_clear = 2131558424;
			
			public const int abc_searchview_description_query = 2131558425;
			
			public const int abc_searchview_description_search = 2131558426;
			
			public const int abc_searchview_description_submit = 2131558427;
			
			public const int abc_searchview_description_voice = 2131558428;
			
			public const int abc_search_hint = 2131558423;
			
			public const int abc_shareactionprovider_share_with = 2131558429;
			
			public const int abc_shareactionprovider_share_with_application = 2131558430;
			
			public const int abc_toolbar_collapse_description = 2131558431;
			
			public const int appbar_scrolling_view_behavior = 2131558433;
			
			public const int ApplicationName = 2131558400;
			
			public const int app_name = 2131558432;
			
			public const int bottom_sheet_behavior = 2131558434;
			
			public const int ButtonBtselectScan = 2131558401;
			
			public const int character_counter_pattern = 2131558435;
			
			public const int Hello = 2131558402;
			
			public const int mobile_prompt = 2131558436;
			
			public const int password_toggle_content_description = 2131558437;
			
			public const int path_password_eye = 2131558438;
			
			public const int path_password_eye_mask_strike_through = 2131558439;
			
			public const int path_password_eye_mask_visible = 2131558440;
			
			public const int path_password_strike_through = 2131558441;
			
			public const int search_menu_title = 2131558442;
			
			public const int status_bar_notification_info_overflow = 2131558443;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
