#pragma warning disable 1591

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
