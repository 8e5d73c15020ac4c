#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("InfosRadarsAndroid.Resource", IsApplication=true)]

namespace InfosRadarsAndroid
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
			global::FacebookMonoDroid.Resource.String.library_name = global::InfosRadarsAndroid.Resource.String.library_name;
		}

		public class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public class Color
		{
			
			// aapt resource value: 0x7f070001
			public const int availablegreen = 2131034113;
			
			// aapt resource value: 0x7f070000
			public const int backgroundColor = 2131034112;
			
			// aapt resource value: 0x7f070003
			public const int black = 2131034115;
			
			// aapt resource value: 0x7f070010
			public const int commentback = 2131034128;
			
			// aapt resource value: 0x7f07000f
			public const int createincidentback = 2131034127;
			
			// aapt resource value: 0x7f070005
			public const int gray = 2131034117;
			
			// aapt resource value: 0x7f070006
			public const int gray2 = 2131034118;
			
			// aapt resource value: 0x7f070007
			public const int gray3 = 2131034119;
			
			// aapt resource value: 0x7f070004
			public const int green = 2131034116;
			
			// aapt resource value: 0x7f070009
			public const int headerback = 2131034121;
			
			// aapt resource value: 0x7f07000a
			public const int headerback2 = 2131034122;
			
			// aapt resource value: 0x7f07000b
			public const int headerbuttonback = 2131034123;
			
			// aapt resource value: 0x7f07001d
			public const int menubuttoncolor = 2131034141;
			
			// aapt resource value: 0x7f07000d
			public const int navigationdrawerback = 2131034125;
			
			// aapt resource value: 0x7f07000e
			public const int navigationdrawertitle = 2131034126;
			
			// aapt resource value: 0x7f070008
			public const int orange = 2131034120;
			
			// aapt resource value: 0x7f070012
			public const int province1 = 2131034130;
			
			// aapt resource value: 0x7f07001b
			public const int province10 = 2131034139;
			
			// aapt resource value: 0x7f07001c
			public const int province11 = 2131034140;
			
			// aapt resource value: 0x7f070013
			public const int province2 = 2131034131;
			
			// aapt resource value: 0x7f070014
			public const int province3 = 2131034132;
			
			// aapt resource value: 0x7f070015
			public const int province4 = 2131034133;
			
			// aapt resource value: 0x7f070016
			public const int province5 = 2131034134;
			
			// aapt resource value: 0x7f070017
			public const int province6 = 2131034135;
			
			// aapt resource value: 0x7f070018
			public const int province7 = 2131034136;
			
			// aapt resource value: 0x7f070019
			public const int province8 = 2131034137;
			
			// aapt resource value: 0x7f07001a
			public const int province9 = 2131034138;
			
			// aapt resource value: 0x7f07000c
			public const int red = 2131034124;
			
			// aapt resource value: 0x7f070011
			public const int transparent = 2131034129;
			
			// aapt resource value: 0x7f070002
			public const int white = 2131034114;
			
			// aapt resource value: 0x7f05001e
			public const int AntwerpenRGB = 2131034142;
			
			// aapt resource value: 0x7f05001f
			public const int BrabantFlamandRGB = 2131034143;
			
			// aapt resource value: 0x7f050020
			public const int BrabantWallonRGB = 2131034144;
			
			// aapt resource value: 0x7f050021
			public const int BrusselRGB = 2131034145;
			
			// aapt resource value: 0x7f050022
			public const int dark_main_color = 2131034146;
			
			// aapt resource value: 0x7f050023
			public const int HainautRGB = 2131034147;
			
			// aapt resource value: 0x7f050024
			public const int LiegeRGB = 2131034148;
			
			// aapt resource value: 0x7f050025
			public const int LimbourgRGB = 2131034149;
			
			// aapt resource value: 0x7f050026
			public const int LuxembourgRGB = 2131034150;
			
			// aapt resource value: 0x7f050027
			public const int main_color = 2131034151;
			
			// aapt resource value: 0x7f050028
			public const int NamurRGB = 2131034152;
			
			// aapt resource value: 0x7f050029
			public const int OostVlaanderenRGB = 2131034153;
			
			// aapt resource value: 0x7f05002a
			public const int WestVlaanderenRGB = 2131034154;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int accidenticon = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int addincident = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int avatar = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int background = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int buttonbackground = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int cancelicon = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int cancelicon_on = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int cancelicon_selector = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int close_ad = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int commentsicon = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int contactutilesicon = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int controlicon = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int disclaimericon = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int facebook = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int facebooklike = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int facebooklikeon = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int facebookshare = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int facebookshareon = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int facebooksmallicon = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int filtericon = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int flashicon = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int icon = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int imagedefault = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int incidentselector = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int infoicon = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int informationicon = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int likeicon = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int likeselector = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int logout = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int menu_icon = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int ok = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int pie_icon = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int ratingicon = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int refresh = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int saveicon = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int saveicon_on = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int saveicon_selector = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int sendicon = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int sendicon_on = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int sendicon_selector = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int settings_icon = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int shareicon = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int shareselector = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int splash = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int supporticon = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int toplogo = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int default_avatar = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int icon_checkpoint = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int icon_construction = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int icon_enforcement = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int icon_incident = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int transparent_small_icon = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int user_icon = 2130837556;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Id
		{
			
			// aapt resource value: 0x7f090012
			public const int BannerPanel = 2131165202;
			
			// aapt resource value: 0x7f090035
			public const int DefaultProvince = 2131165237;
			
			// aapt resource value: 0x7f090011
			public const int List = 2131165201;
			
			// aapt resource value: 0x7f09001b
			public const int NavigationLinearLayout = 2131165211;
			
			// aapt resource value: 0x7f09003f
			public const int PostcodeTextBox = 2131165247;
			
			// aapt resource value: 0x7f090041
			public const int RadioSexGroup = 2131165249;
			
			// aapt resource value: 0x7f09000e
			public const int StatsPanel = 2131165198;
			
			// aapt resource value: 0x7f090046
			public const int adContainer = 2131165254;
			
			// aapt resource value: 0x7f090047
			public const int adImage = 2131165255;
			
			// aapt resource value: 0x7f090013
			public const int addButton = 2131165203;
			
			// aapt resource value: 0x7f090038
			public const int cancelButton = 2131165240;
			
			// aapt resource value: 0x7f090048
			public const int close_ad = 2131165256;
			
			// aapt resource value: 0x7f090030
			public const int comments = 2131165232;
			
			// aapt resource value: 0x7f090005
			public const int content = 2131165189;
			
			// aapt resource value: 0x7f090009
			public const int content_frame = 2131165193;
			
			// aapt resource value: 0x7f090016
			public const int createIncidentPopup = 2131165206;
			
			// aapt resource value: 0x7f090008
			public const int drawer_layout = 2131165192;
			
			// aapt resource value: 0x7f090031
			public const int emailBox = 2131165233;
			
			// aapt resource value: 0x7f09003c
			public const int emailBoxRegister = 2131165244;
			
			// aapt resource value: 0x7f090043
			public const int femaleRadio = 2131165251;
			
			// aapt resource value: 0x7f090014
			public const int filterButton = 2131165204;
			
			// aapt resource value: 0x7f090003
			public const int imageView1 = 2131165187;
			
			// aapt resource value: 0x7f09002e
			public const int incidentimage = 2131165230;
			
			// aapt resource value: 0x7f09002d
			public const int layout_root = 2131165229;
			
			// aapt resource value: 0x7f09002b
			public const int likeButton = 2131165227;
			
			// aapt resource value: 0x7f09002f
			public const int likes = 2131165231;
			
			// aapt resource value: 0x7f090006
			public const int loginButton = 2131165190;
			
			// aapt resource value: 0x7f090007
			public const int loginInfosRadarsButton = 2131165191;
			
			// aapt resource value: 0x7f090042
			public const int maleRadio = 2131165250;
			
			// aapt resource value: 0x7f09001f
			public const int menucontactsutiles = 2131165215;
			
			// aapt resource value: 0x7f090020
			public const int menudisclaimer = 2131165216;
			
			// aapt resource value: 0x7f090022
			public const int menufanpage = 2131165218;
			
			// aapt resource value: 0x7f09001e
			public const int menuinstructions = 2131165214;
			
			// aapt resource value: 0x7f090026
			public const int menulogout = 2131165222;
			
			// aapt resource value: 0x7f090021
			public const int menusettings = 2131165217;
			
			// aapt resource value: 0x7f090023
			public const int menushare = 2131165219;
			
			// aapt resource value: 0x7f090025
			public const int menusupport = 2131165221;
			
			// aapt resource value: 0x7f090024
			public const int menuvote = 2131165220;
			
			// aapt resource value: 0x7f090002
			public const int message = 2131165186;
			
			// aapt resource value: 0x7f09000f
			public const int messageMainPanel = 2131165199;
			
			// aapt resource value: 0x7f090010
			public const int messageText = 2131165200;
			
			// aapt resource value: 0x7f09000a
			public const int navigationButton = 2131165194;
			
			// aapt resource value: 0x7f090029
			public const int newComment = 2131165225;
			
			// aapt resource value: 0x7f090036
			public const int newIncident = 2131165238;
			
			// aapt resource value: 0x7f090018
			public const int newincidentcontrolbutton = 2131165208;
			
			// aapt resource value: 0x7f090019
			public const int newincidentincidentbutton = 2131165209;
			
			// aapt resource value: 0x7f09001a
			public const int newincidentinfobutton = 2131165210;
			
			// aapt resource value: 0x7f090017
			public const int newincidentradarbutton = 2131165207;
			
			// aapt resource value: 0x7f090028
			public const int nocomment = 2131165224;
			
			// aapt resource value: 0x7f090044
			public const int notification_sound_button = 2131165252;
			
			// aapt resource value: 0x7f090032
			public const int passwordBox = 2131165234;
			
			// aapt resource value: 0x7f09003d
			public const int passwordBoxRegister = 2131165245;
			
			// aapt resource value: 0x7f09003e
			public const int passwordBoxRegister2 = 2131165246;
			
			// aapt resource value: 0x7f090033
			public const int passwordForgotInfosRadarsButton = 2131165235;
			
			// aapt resource value: 0x7f090027
			public const int province = 2131165223;
			
			// aapt resource value: 0x7f09003a
			public const int province_checkbox = 2131165242;
			
			// aapt resource value: 0x7f090039
			public const int province_title = 2131165241;
			
			// aapt resource value: 0x7f090015
			public const int refreshButton = 2131165205;
			
			// aapt resource value: 0x7f090034
			public const int registerInfosRadarsButton = 2131165236;
			
			// aapt resource value: 0x7f090037
			public const int saveButton = 2131165239;
			
			// aapt resource value: 0x7f09002a
			public const int sendButton = 2131165226;
			
			// aapt resource value: 0x7f09002c
			public const int shareButton = 2131165228;
			
			// aapt resource value: 0x7f09000c
			public const int shareTopButton = 2131165196;
			
			// aapt resource value: 0x7f09000b
			public const int statsButton = 2131165195;
			
			// aapt resource value: 0x7f09000d
			public const int statsMainPanel = 2131165197;
			
			// aapt resource value: 0x7f090004
			public const int textView1 = 2131165188;
			
			// aapt resource value: 0x7f090001
			public const int timestamp = 2131165185;
			
			// aapt resource value: 0x7f09001d
			public const int useravatar = 2131165213;
			
			// aapt resource value: 0x7f090000
			public const int username = 2131165184;
			
			// aapt resource value: 0x7f09003b
			public const int usernameBox = 2131165243;
			
			// aapt resource value: 0x7f09001c
			public const int usernamebox = 2131165212;
			
			// aapt resource value: 0x7f090045
			public const int webview = 2131165253;
			
			// aapt resource value: 0x7f090040
			public const int yearofbirth = 2131165248;
			
			// aapt resource value: 0x7f070049
			public const int ad_container = 2131165257;
			
			// aapt resource value: 0x7f07004a
			public const int ad_image = 2131165258;
			
			// aapt resource value: 0x7f07004b
			public const int ad_layout = 2131165259;
			
			// aapt resource value: 0x7f07004c
			public const int ad_web_view = 2131165260;
			
			// aapt resource value: 0x7f07004d
			public const int app_share_wrapper = 2131165261;
			
			// aapt resource value: 0x7f07004e
			public const int avatar = 2131165262;
			
			// aapt resource value: 0x7f07004f
			public const int banner_container = 2131165263;
			
			// aapt resource value: 0x7f070050
			public const int bannerContainerIncident = 2131165264;
			
			// aapt resource value: 0x7f070051
			public const int btn_contact = 2131165265;
			
			// aapt resource value: 0x7f070052
			public const int btn_disclaimer = 2131165266;
			
			// aapt resource value: 0x7f070053
			public const int btn_disconnect = 2131165267;
			
			// aapt resource value: 0x7f070054
			public const int btn_instructions = 2131165268;
			
			// aapt resource value: 0x7f070055
			public const int btn_like = 2131165269;
			
			// aapt resource value: 0x7f070056
			public const int btn_new_incident_accident = 2131165270;
			
			// aapt resource value: 0x7f070057
			public const int btn_new_incident_police = 2131165271;
			
			// aapt resource value: 0x7f070058
			public const int btn_new_incident_radar = 2131165272;
			
			// aapt resource value: 0x7f070059
			public const int btn_new_incident_speed = 2131165273;
			
			// aapt resource value: 0x7f07005a
			public const int btn_rate = 2131165274;
			
			// aapt resource value: 0x7f07005b
			public const int btn_send_suggestion = 2131165275;
			
			// aapt resource value: 0x7f07005c
			public const int btn_settings = 2131165276;
			
			// aapt resource value: 0x7f07005d
			public const int btn_share = 2131165277;
			
			// aapt resource value: 0x7f07005e
			public const int btnCancelNewIncident = 2131165278;
			
			// aapt resource value: 0x7f07005f
			public const int btnConnect = 2131165279;
			
			// aapt resource value: 0x7f070060
			public const int btnCreateAccount = 2131165280;
			
			// aapt resource value: 0x7f070061
			public const int btnLoginFacebook = 2131165281;
			
			// aapt resource value: 0x7f070062
			public const int btnLoginInfosRadars = 2131165282;
			
			// aapt resource value: 0x7f070063
			public const int btnLostPassword = 2131165283;
			
			// aapt resource value: 0x7f070064
			public const int btnPostNewIncident = 2131165284;
			
			// aapt resource value: 0x7f070065
			public const int btnRegister = 2131165285;
			
			// aapt resource value: 0x7f070066
			public const int buttonSendComment = 2131165286;
			
			// aapt resource value: 0x7f070067
			public const int cancel_button_layout = 2131165287;
			
			// aapt resource value: 0x7f070068
			public const int CheckBoxSelectedProvince = 2131165288;
			
			// aapt resource value: 0x7f070069
			public const int close_new_incident_popup = 2131165289;
			
			// aapt resource value: 0x7f07006a
			public const int default_province_spinner = 2131165290;
			
			// aapt resource value: 0x7f07006b
			public const int disclaimer = 2131165291;
			
			// aapt resource value: 0x7f07006c
			public const int disclaimer_wrapper = 2131165292;
			
			// aapt resource value: 0x7f07006d
			public const int editTextComment = 2131165293;
			
			// aapt resource value: 0x7f07006e
			public const int etxtPassword = 2131165294;
			
			// aapt resource value: 0x7f07006f
			public const int etxtUsername = 2131165295;
			
			// aapt resource value: 0x7f070070
			public const int filter_button = 2131165296;
			
			// aapt resource value: 0x7f070071
			public const int FrameLayoutAdBanner = 2131165297;
			
			// aapt resource value: 0x7f070072
			public const int home_page_listview = 2131165298;
			
			// aapt resource value: 0x7f070073
			public const int imageViewIncidentUser = 2131165299;
			
			// aapt resource value: 0x7f070074
			public const int ImageViewType = 2131165300;
			
			// aapt resource value: 0x7f070075
			public const int linearLayoutLike = 2131165301;
			
			// aapt resource value: 0x7f070076
			public const int linearLayoutShare = 2131165302;
			
			// aapt resource value: 0x7f070077
			public const int list = 2131165303;
			
			// aapt resource value: 0x7f070078
			public const int listViewMessages = 2131165304;
			
			// aapt resource value: 0x7f070079
			public const int new_incident_popup = 2131165305;
			
			// aapt resource value: 0x7f07007a
			public const int notification_toggle = 2131165306;
			
			// aapt resource value: 0x7f07007b
			public const int ProvinceCheckBox = 2131165307;
			
			// aapt resource value: 0x7f07007c
			public const int ProvinceText = 2131165308;
			
			// aapt resource value: 0x7f07007d
			public const int radioMen = 2131165309;
			
			// aapt resource value: 0x7f07007e
			public const int radioWoman = 2131165310;
			
			// aapt resource value: 0x7f07007f
			public const int refresh_button = 2131165311;
			
			// aapt resource value: 0x7f070080
			public const int right_drawer = 2131165312;
			
			// aapt resource value: 0x7f070081
			public const int save_button_layout = 2131165313;
			
			// aapt resource value: 0x7f070082
			public const int settings_menu_button = 2131165314;
			
			// aapt resource value: 0x7f070083
			public const int settings_wrapper = 2131165315;
			
			// aapt resource value: 0x7f070084
			public const int share_button = 2131165316;
			
			// aapt resource value: 0x7f070085
			public const int spnDefaultProvince = 2131165317;
			
			// aapt resource value: 0x7f070086
			public const int spnYearOfBirth = 2131165318;
			
			// aapt resource value: 0x7f070087
			public const int stats_container = 2131165319;
			
			// aapt resource value: 0x7f070088
			public const int stats_panel = 2131165320;
			
			// aapt resource value: 0x7f070089
			public const int stats_wrapper = 2131165321;
			
			// aapt resource value: 0x7f07008a
			public const int TextViewCommentsCount = 2131165322;
			
			// aapt resource value: 0x7f07008b
			public const int TextViewFrom = 2131165323;
			
			// aapt resource value: 0x7f07008c
			public const int textViewIncidentDate = 2131165324;
			
			// aapt resource value: 0x7f07008d
			public const int textViewIncidentMessage = 2131165325;
			
			// aapt resource value: 0x7f07008e
			public const int textViewIncidentProvince = 2131165326;
			
			// aapt resource value: 0x7f07008f
			public const int textViewIncidentUserName = 2131165327;
			
			// aapt resource value: 0x7f070090
			public const int textViewInstructions = 2131165328;
			
			// aapt resource value: 0x7f070091
			public const int TextViewLikesCount = 2131165329;
			
			// aapt resource value: 0x7f070092
			public const int TextViewMessage = 2131165330;
			
			// aapt resource value: 0x7f070093
			public const int TextViewProvinceName = 2131165331;
			
			// aapt resource value: 0x7f070094
			public const int TextViewProvinceTitle = 2131165332;
			
			// aapt resource value: 0x7f070095
			public const int textViewSeeAllComments = 2131165333;
			
			// aapt resource value: 0x7f070096
			public const int TextViewTimeInfo = 2131165334;
			
			// aapt resource value: 0x7f070097
			public const int txtConfirmPassword = 2131165335;
			
			// aapt resource value: 0x7f070098
			public const int txtCreateEmail = 2131165336;
			
			// aapt resource value: 0x7f070099
			public const int txtCreatePassword = 2131165337;
			
			// aapt resource value: 0x7f07009a
			public const int txtCreatePseudo = 2131165338;
			
			// aapt resource value: 0x7f07009b
			public const int txtDisclaimerContent = 2131165339;
			
			// aapt resource value: 0x7f07009c
			public const int txtNewIncident = 2131165340;
			
			// aapt resource value: 0x7f07009d
			public const int txtPostalCode = 2131165341;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int CommentItem = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int Contacts = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int Disclaimer = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int FacebookLogin = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int HomePage = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int Incident = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int IncidentItem = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int Instructions = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int InterstitialAd = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int LoginInfosRadars = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int NewIncident = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int ProvinceListItem = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int Register = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int Settings = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int SplashScreen = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int AdActivity = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int CommentsRow = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int contacts_page = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int disclaimer_page = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int IncidentsRow = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int IncidentView = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int InstructionsLayout = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int login = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int login_page = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int NewIncidentLayout = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int ProvincesRow = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int RegisterLayout = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int RowLy = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int SettingsListItem = 2130903068;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class String
		{
			
			// aapt resource value: 0x7f08002b
			public const int AcceptNotifications = 2130968619;
			
			// aapt resource value: 0x7f08000b
			public const int AddComment = 2130968587;
			
			// aapt resource value: 0x7f080002
			public const int ApplicationName = 2130968578;
			
			// aapt resource value: 0x7f08005c
			public const int ConfirmationMessageRegister = 2130968668;
			
			// aapt resource value: 0x7f08005b
			public const int ConfirmationMessageTitle = 2130968667;
			
			// aapt resource value: 0x7f08005a
			public const int ConfirmationMessageTitleNewDesc = 2130968666;
			
			// aapt resource value: 0x7f080059
			public const int ConfirmationMessageTitleNewIncident = 2130968665;
			
			// aapt resource value: 0x7f080020
			public const int ContactText = 2130968608;
			
			// aapt resource value: 0x7f080021
			public const int ContactUsMenuTitle = 2130968609;
			
			// aapt resource value: 0x7f08001c
			public const int ContactsTitle = 2130968604;
			
			// aapt resource value: 0x7f080036
			public const int ControlePreText = 2130968630;
			
			// aapt resource value: 0x7f08001d
			public const int DisclaimerTitle = 2130968605;
			
			// aapt resource value: 0x7f080062
			public const int EmailSent = 2130968674;
			
			// aapt resource value: 0x7f080006
			public const int FacebookLoginButtonText = 2130968582;
			
			// aapt resource value: 0x7f080008
			public const int FacebookLoginCancel = 2130968584;
			
			// aapt resource value: 0x7f080007
			public const int FacebookLoginFailed = 2130968583;
			
			// aapt resource value: 0x7f080003
			public const int FacebookLoginFirstTitle = 2130968579;
			
			// aapt resource value: 0x7f080004
			public const int FacebookLoginSecondTitle = 2130968580;
			
			// aapt resource value: 0x7f080005
			public const int FacebookLoginText = 2130968581;
			
			// aapt resource value: 0x7f080064
			public const int FillAllFields = 2130968676;
			
			// aapt resource value: 0x7f08003a
			public const int FilterTitle = 2130968634;
			
			// aapt resource value: 0x7f08005e
			public const int ForgetPassPopupMessage = 2130968670;
			
			// aapt resource value: 0x7f080001
			public const int Hello = 2130968577;
			
			// aapt resource value: 0x7f08000a
			public const int HomePageSubTitle = 2130968586;
			
			// aapt resource value: 0x7f080009
			public const int HomePageTitle = 2130968585;
			
			// aapt resource value: 0x7f080025
			public const int IncidentDeclareControl = 2130968613;
			
			// aapt resource value: 0x7f080026
			public const int IncidentDeclareIncident = 2130968614;
			
			// aapt resource value: 0x7f080027
			public const int IncidentDeclareInfo = 2130968615;
			
			// aapt resource value: 0x7f080024
			public const int IncidentDeclareRadar = 2130968612;
			
			// aapt resource value: 0x7f080023
			public const int IncidentDeclareSubTitle = 2130968611;
			
			// aapt resource value: 0x7f080022
			public const int IncidentDeclareTitle = 2130968610;
			
			// aapt resource value: 0x7f080011
			public const int IncidentNoComment = 2130968593;
			
			// aapt resource value: 0x7f080037
			public const int IncidentPreText = 2130968631;
			
			// aapt resource value: 0x7f080038
			public const int InfoPreText = 2130968632;
			
			// aapt resource value: 0x7f080048
			public const int InfosRadarsLoginButtonText = 2130968648;
			
			// aapt resource value: 0x7f080049
			public const int InfosRadarsLoginButtonText2 = 2130968649;
			
			// aapt resource value: 0x7f08005d
			public const int InfosRadarsPasswordForgotButtonText = 2130968669;
			
			// aapt resource value: 0x7f08004a
			public const int InfosRadarsRegisterButtonText = 2130968650;
			
			// aapt resource value: 0x7f08001b
			public const int InstructionsTitle = 2130968603;
			
			// aapt resource value: 0x7f080028
			public const int LangDefaultTitle = 2130968616;
			
			// aapt resource value: 0x7f08003e
			public const int LoginFacebookDescriptionText = 2130968638;
			
			// aapt resource value: 0x7f08003d
			public const int LoginFacebookTitle = 2130968637;
			
			// aapt resource value: 0x7f080040
			public const int LoginIRMDescriptionText = 2130968640;
			
			// aapt resource value: 0x7f08003f
			public const int LoginIRMTitle = 2130968639;
			
			// aapt resource value: 0x7f080053
			public const int LoginWhatDifferenceDesc = 2130968659;
			
			// aapt resource value: 0x7f080052
			public const int LoginWhatDifferenceTitle = 2130968658;
			
			// aapt resource value: 0x7f08001f
			public const int MailContactTitle = 2130968607;
			
			// aapt resource value: 0x7f080039
			public const int MessageEmpty = 2130968633;
			
			// aapt resource value: 0x7f080034
			public const int MessageTitle = 2130968628;
			
			// aapt resource value: 0x7f080010
			public const int NewIncidentButton = 2130968592;
			
			// aapt resource value: 0x7f08000f
			public const int NewIncidentExemple = 2130968591;
			
			// aapt resource value: 0x7f08000e
			public const int NewIncidentPattern = 2130968590;
			
			// aapt resource value: 0x7f08000d
			public const int NewIncidentTitle = 2130968589;
			
			// aapt resource value: 0x7f080061
			public const int No = 2130968673;
			
			// aapt resource value: 0x7f080063
			public const int NotValidEmail = 2130968675;
			
			// aapt resource value: 0x7f080051
			public const int NotYetAccountText = 2130968657;
			
			// aapt resource value: 0x7f080058
			public const int NotificationSoundTitle = 2130968664;
			
			// aapt resource value: 0x7f08002f
			public const int NotificationsDescriptionText = 2130968623;
			
			// aapt resource value: 0x7f08002e
			public const int NotificationsTitle = 2130968622;
			
			// aapt resource value: 0x7f080033
			public const int ProvinceRegionTitle = 2130968627;
			
			// aapt resource value: 0x7f080035
			public const int RadarMobilePreText = 2130968629;
			
			// aapt resource value: 0x7f08002c
			public const int RegionDefaultTitle = 2130968620;
			
			// aapt resource value: 0x7f08002d
			public const int RegionDescriptionText = 2130968621;
			
			// aapt resource value: 0x7f08004b
			public const int RegisterIRMTitle = 2130968651;
			
			// aapt resource value: 0x7f08005f
			public const int ResendEmailPopupQuestion = 2130968671;
			
			// aapt resource value: 0x7f08003b
			public const int SelectAll = 2130968635;
			
			// aapt resource value: 0x7f08000c
			public const int Send = 2130968588;
			
			// aapt resource value: 0x7f08001e
			public const int SettingsTitle = 2130968606;
			
			// aapt resource value: 0x7f08003c
			public const int UnknownProvince = 2130968636;
			
			// aapt resource value: 0x7f080060
			public const int Yes = 2130968672;
			
			// aapt resource value: 0x7f080056
			public const int activeusers = 2130968662;
			
			// aapt resource value: 0x7f080041
			public const int emailHint = 2130968641;
			
			// aapt resource value: 0x7f080047
			public const int female = 2130968647;
			
			// aapt resource value: 0x7f080050
			public const int filterDescription = 2130968656;
			
			// aapt resource value: 0x7f080029
			public const int francais = 2130968617;
			
			// aapt resource value: 0x7f080000
			public const int library_name = 2130968576;
			
			// aapt resource value: 0x7f080031
			public const int loading = 2130968625;
			
			// aapt resource value: 0x7f08004c
			public const int loginIRMTitle = 2130968652;
			
			// aapt resource value: 0x7f080046
			public const int male = 2130968646;
			
			// aapt resource value: 0x7f080013
			public const int menucontactsutiles = 2130968595;
			
			// aapt resource value: 0x7f080014
			public const int menudisclaimer = 2130968596;
			
			// aapt resource value: 0x7f080016
			public const int menufanpage = 2130968598;
			
			// aapt resource value: 0x7f080012
			public const int menuinstructions = 2130968594;
			
			// aapt resource value: 0x7f08001a
			public const int menulogout = 2130968602;
			
			// aapt resource value: 0x7f080015
			public const int menusettings = 2130968597;
			
			// aapt resource value: 0x7f080017
			public const int menushare = 2130968599;
			
			// aapt resource value: 0x7f080019
			public const int menusupport = 2130968601;
			
			// aapt resource value: 0x7f080018
			public const int menuvote = 2130968600;
			
			// aapt resource value: 0x7f08002a
			public const int neerlandais = 2130968618;
			
			// aapt resource value: 0x7f08004d
			public const int passwordDifferent = 2130968653;
			
			// aapt resource value: 0x7f080042
			public const int passwordHint = 2130968642;
			
			// aapt resource value: 0x7f080043
			public const int passwordHint2 = 2130968643;
			
			// aapt resource value: 0x7f080045
			public const int postcodeHint = 2130968645;
			
			// aapt resource value: 0x7f080057
			public const int postnumber = 2130968663;
			
			// aapt resource value: 0x7f080030
			public const int select_province = 2130968624;
			
			// aapt resource value: 0x7f080032
			public const int settingssaved = 2130968626;
			
			// aapt resource value: 0x7f080054
			public const int share_menu = 2130968660;
			
			// aapt resource value: 0x7f080055
			public const int statstitle = 2130968661;
			
			// aapt resource value: 0x7f080044
			public const int usernameHint = 2130968644;
			
			// aapt resource value: 0x7f08004e
			public const int usernameOrEmailMissing = 2130968654;
			
			// aapt resource value: 0x7f08004f
			public const int yearOfBirthTitle = 2130968655;
			
			// aapt resource value: 0x7f040065
			public const int AccountRegisterSuccess = 2130968677;
			
			// aapt resource value: 0x7f040066
			public const int alertErrorTitle = 2130968678;
			
			// aapt resource value: 0x7f040067
			public const int Bravo = 2130968679;
			
			// aapt resource value: 0x7f040068
			public const int choose_an_email_client = 2130968680;
			
			// aapt resource value: 0x7f040069
			public const int close_popup = 2130968681;
			
			// aapt resource value: 0x7f04006a
			public const int DifferentPassword = 2130968682;
			
			// aapt resource value: 0x7f04006b
			public const int do_you_want_to_receive_new_email_verification = 2130968683;
			
			// aapt resource value: 0x7f04006c
			public const int email_verification_resent = 2130968684;
			
			// aapt resource value: 0x7f04006d
			public const int error = 2130968685;
			
			// aapt resource value: 0x7f04006e
			public const int error_login_user_cancel = 2130968686;
			
			// aapt resource value: 0x7f04006f
			public const int error_server_connect = 2130968687;
			
			// aapt resource value: 0x7f040070
			public const int filter_title = 2130968688;
			
			// aapt resource value: 0x7f040071
			public const int forgotten_password_alert_text = 2130968689;
			
			// aapt resource value: 0x7f040072
			public const int INC_SubTitle = 2130968690;
			
			// aapt resource value: 0x7f040073
			public const int infos_rubric = 2130968691;
			
			// aapt resource value: 0x7f040074
			public const int Loading = 2130968692;
			
			// aapt resource value: 0x7f040075
			public const int messageSendComment = 2130968693;
			
			// aapt resource value: 0x7f040076
			public const int missing_email = 2130968694;
			
			// aapt resource value: 0x7f040077
			public const int missing_email_or_password = 2130968695;
			
			// aapt resource value: 0x7f040078
			public const int national_channel_text = 2130968696;
			
			// aapt resource value: 0x7f040079
			public const int new_incident_accident_pre_txt = 2130968697;
			
			// aapt resource value: 0x7f04007a
			public const int new_incident_police_pre_txt = 2130968698;
			
			// aapt resource value: 0x7f04007b
			public const int new_incident_radar_pre_txt = 2130968699;
			
			// aapt resource value: 0x7f04007c
			public const int new_incident_speed_pre_txt = 2130968700;
			
			// aapt resource value: 0x7f04007d
			public const int no = 2130968701;
			
			// aapt resource value: 0x7f04007e
			public const int OBS_SubTitle = 2130968702;
			
			// aapt resource value: 0x7f04007f
			public const int placeHolderWriteAComment = 2130968703;
			
			// aapt resource value: 0x7f040080
			public const int province_all = 2130968704;
			
			// aapt resource value: 0x7f040081
			public const int RSC_SubTitle = 2130968705;
			
			// aapt resource value: 0x7f040082
			public const int saving_settings_wait = 2130968706;
			
			// aapt resource value: 0x7f040083
			public const int send_email_title = 2130968707;
			
			// aapt resource value: 0x7f040084
			public const int SendIncidentErrorTitle = 2130968708;
			
			// aapt resource value: 0x7f040085
			public const int SpamNewPost = 2130968709;
			
			// aapt resource value: 0x7f040086
			public const int strShareWithLabel = 2130968710;
			
			// aapt resource value: 0x7f040087
			public const int suggestion_email_body = 2130968711;
			
			// aapt resource value: 0x7f040088
			public const int suggestion_email_subject = 2130968712;
			
			// aapt resource value: 0x7f040089
			public const int system_restart = 2130968713;
			
			// aapt resource value: 0x7f04008a
			public const int titleSendComment = 2130968714;
			
			// aapt resource value: 0x7f04008b
			public const int UsernameAndEmailRequired = 2130968715;
			
			// aapt resource value: 0x7f04008c
			public const int WarningSendIncidentMessage = 2130968716;
			
			// aapt resource value: 0x7f04008d
			public const int WarningSendIncidentTitle = 2130968717;
			
			// aapt resource value: 0x7f04008e
			public const int yes = 2130968718;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public class Style
		{
			
			// aapt resource value: 0x7f0a0001
			public const int Theme_Common = 2131099649;
			
			// aapt resource value: 0x7f0a0000
			public const int Theme_Splash = 2131099648;
			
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
