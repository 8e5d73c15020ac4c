/*
 * Process-wide application object that activities and services reach by casting Application; it
 * holds shared state such as the access token, device id, push token, feeds, settings, province
 * filters and ad objects, plus the service endpoint addresses. The constructor opens the private
 * "mainPreferences" store, builds two separate province lists, then calls LoadPreferences to
 * restore saved values, so the lists exist before saved filters are applied to them. SetPreference
 * and SetPreferenceInt write back one key at a time. SendStats posts device details and, once that
 * upload completes, calls SaveToken; the push service also calls SaveToken whenever it receives a
 * new registration id.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using Android.App;
using Android.Runtime;
using Android.OS;
using Android.Webkit;
using Android.Net;
using Android.Content;
using Android.Util;
using Android.Locations;

using Facebook;

using Newtonsoft.Json;

using InfosRadarsAndroid.Models;

namespace InfosRadarsAndroid
{
    [Application]
    public class MyApplication : Application
    {
        public FacebookClient fb;

        /// <summary>
        /// Restored by LoadPreferences only when the "AccessToken" key exists; otherwise it stays
        /// null.
        /// </summary>
        public String AccessToken;

        /// <summary>
        /// Null on a fresh install; LoadPreferences keeps a saved id only when "IsFreshInstall" is
        /// stored as "false" and the saved id is non-empty.
        /// </summary>
        public String UniqueId;

        public IDictionary<string, object> FacebookUser;

        public bool ForceToKillApp;

        public String AppId = "YOUR_FACEBOOK_APP_ID";
        public String FanPageId = "YOUR_FACEBOOK_PAGE_ID"; // Infos radars public
        public String ExtendedPermissions = "publish_actions";
        public String Plateform = "Android";
        public String AppVersion = "2.0.11";

        /// <summary>
        /// Used as Settings.DefaultProvince before any saved settings exist; it matches ProvinceId
        /// 4 in LoadProvince.
        /// </summary>
        public int DefaultProvinceFirstStart = 4; // Bruxelles
        public int NbrPost = 50;


        public string GetSettingsUrl = "http://api.example/infosRadarsService/getSettings/";

        public string SaveSettingsUrl = "http://api.example/infosRadarsService/saveSettings";

        public string LoginInfosRadarsUrl = "http://api.example/infosRadarsService/loginUser/";

        public string RegisterInfosRadarsUrl = "http://api.example/infosRadarsService/registerUser";

        public string RegisterFacebookUrl = "http://api.example/infosRadarsService/registerUserFacebook";

        public string SendStatsUrl = "http://api.example/infosRadarsService/sendStats";


        /// <summary>
        /// SaveToken appends UniqueId, a slash and Token to this address, so it must end with a
        /// slash to keep them as separate path segments.
        /// </summary>
        public string SaveTokenUrl = "http://api.example/infosRadarsService/saveToken/";
        /// <summary>
        /// Holds the push registration id; MyIntentService sets it and saves it under the "Token"
        /// key, and LoadPreferences restores it.
        /// </summary>
        public string Token;

        public string GetAdUrl = "http://api.example/infosRadarsService/getAd/";
        public string RecordAdImpressionUrl = "http://api.example/infosRadarsService/recordAdImpression/";
        public string RecordAdClickUrl = "http://api.example/infosRadarsService/recordAdClick/";

		public string GetDisclaimerUrl = "http://api.example/infosRadarsService/getInstructionsDisclaimer/";

        public string GetStatsInAppUrl = "http://api.example/infosRadarsService/getInAppStats";

        public string ForgetPasswordUrl = "http://api.example/infosRadarsService/forgotPassword/";
        public string ResendEmailVerificationUrl = "http://api.example/infosRadarsService/sendEmailValidation/";
        /// <summary>
        /// Three independent feed holders, each starting as an empty Feed whose data list is still
        /// null.
        /// </summary>
        public Feed FeedFromFacebook = new Feed();
        public Feed FeedFromMelvador = new Feed();
        public Feed FeedMerged = new Feed();

        public Incident SelectedIncident;
        public string Username;
        public string FacebookUserId;
        public bool NeedToRefreshHome;
        public ISharedPreferences SharedPreferences;

        public CategoryKeywords CategoryKeywords;

        public Setting Settings = new Setting();

        public FanPage FanPage;

        public Disclaimer Disclaimer;

        public int SplashScreenSleep = 1000;

        public string NewIncidentPreText;
        public int NewIncidentCategory;

        // .NET: Android Push Notifications using the Google Cloud Messaging (GCM) Service
        public string ProjectId = "YOUR_GCM_SENDER_ID";

        // AdMob
        public string AdMobId = "YOUR_ADMOB_INTERSTITIAL_ID";
        public string AdMobIdBanner = "YOUR_ADMOB_BANNER_ID";
        public bool NeedInterstitialAdGoogle;
        public int InterstitialModulo = 3;
        public bool IsFreshInstall;
        public Com.Google.Ads.InterstitialAd AdGoogle;
        public Com.Google.Ads.AdView AdGoogleBanner;

        /// <summary>
        /// Survives restarts: IncreaseInterstitialCounter saves it after each increment and
        /// LoadPreferences reads it back.
        /// </summary>
        public int InterstitialCounter;

        /// <summary>
        /// Starts empty, but the constructor replaces it with a freshly built LoadProvince list.
        /// </summary>
        public List<Province> ProvinceFilters = new List<Province>();

        public string LangString;

        public LocationManager LocationManager;

        /// <summary>
        /// Used by Array.ConvertAll in LoadPreferences; int.Parse throws FormatException on any
        /// non-numeric entry, and that exception reaches whoever called LoadPreferences, including
        /// the constructor.
        /// </summary>
        static readonly Converter<string, int> ParseInt = delegate (string s)
        {
            return int.Parse(s);
        };


        public MyApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
            // The store must be opened before LoadPreferences and SetPreference run, because both
            // use SharedPreferences.
            SharedPreferences = GetSharedPreferences("mainPreferences", FileCreationMode.Private);

            Settings.DefaultProvince = DefaultProvinceFirstStart;
            // The two lists come from separate LoadProvince calls, so selecting a province in one
            // does not change the other.
            Settings.UserProvinceNotifications = this.LoadProvince();
            // Load in settings the province filters B to P
            ProvinceFilters = this.LoadProvince();

            // Runs after ProvinceFilters is built, so saved filter ids have entries to mark as
            // selected.
            LoadPreferences();
        }

        /// <summary>
        /// Restores saved state. Most keys are read only if present, so a missing key leaves its
        /// field unchanged; the exception is lang, which falls back to "fr".
        /// </summary>
        public void LoadPreferences()
        {
            // Check if fresh install or not
            if (SharedPreferences.Contains("IsFreshInstall") && SharedPreferences.GetString("IsFreshInstall", null) == "false" && SharedPreferences.Contains("UniqueId") && !string.IsNullOrEmpty(SharedPreferences.GetString("UniqueId", null)))
            {
                // An install counts as known only when all four checks pass; a stored "true", a
                // missing flag or an empty id all lead to the fresh-install branch.
                IsFreshInstall = false;
                UniqueId = SharedPreferences.GetString("UniqueId", null);
            }
            else
            {
                // This branch writes "true", so only a stored "false" lets a later start keep its
                // UniqueId.
                IsFreshInstall = true;
                UniqueId = null;
                SetPreference("UniqueId", null);
                SetPreference("IsFreshInstall", "true");
            }

            // AccessToken
            if (SharedPreferences.Contains("AccessToken"))
            {
                AccessToken = SharedPreferences.GetString("AccessToken", null);
            }

            // ProvinceFilters
            if (SharedPreferences.Contains("ProvinceFilters"))
            {
                // Example: a stored "3,,7" splits to ["3","7"] because empty entries are dropped,
                // giving {3, 7}, so Brabant wallon (3) and Hainaut (7) are marked selected.
                string provinceIdsString = SharedPreferences.GetString("ProvinceFilters", null);
                string[] provinceIdsStringSplit = provinceIdsString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int[] provinceFilters = Array.ConvertAll(provinceIdsStringSplit, ParseInt);

                // Entries are only set to selected here, never cleared; ids missing from the list
                // keep their existing IsSelected value, and stored ids with no matching province
                // are ignored.
                foreach (var item in ProvinceFilters)
                {
                    if (provinceFilters.Contains(item.ProvinceId))
                    {
                        item.IsSelected = true;
                    }
                }
            }

            // Username
            if (SharedPreferences.Contains("Username"))
            {
                Username = SharedPreferences.GetString("Username", null);
            }

            // token
            if (SharedPreferences.Contains("Token"))
            {
                Token = SharedPreferences.GetString("Token", null);
            }

            if (SharedPreferences.Contains("InterstitialCounter"))
            {
                InterstitialCounter = SharedPreferences.GetInt("InterstitialCounter", 0);
            }

            LangString = SharedPreferences.GetString("lang", "fr");
        }

        /// <summary>
        /// Creates a new interstitial tied to the given activity and starts loading it; each call
        /// replaces the object held in AdGoogle.
        /// </summary>
        public void LoadInterstitialRequest(Activity activity)
        {
            AdGoogle = new Com.Google.Ads.InterstitialAd(activity, AdMobId);
            Com.Google.Ads.AdRequest adRequest = new Com.Google.Ads.AdRequest();

            AdGoogle.LoadAd(adRequest);
        }

        /// <summary>
        /// The increment is saved at once, so the count carries over between launches.
        /// </summary>
        public void IncreaseInterstitialCounter()
        {
            InterstitialCounter++;
            SetPreferenceInt("InterstitialCounter", InterstitialCounter);
        }

        /// <summary>
        /// Each write opens its own editor and commits it synchronously before returning.
        /// </summary>
        public void SetPreference(string key, string value)
        {
            ISharedPreferencesEditor editor = SharedPreferences.Edit();
            editor.PutString(key, value);
            editor.Commit();
        }

        public void SetPreferenceInt(string key, int value)
        {
            ISharedPreferencesEditor editor = SharedPreferences.Edit();
            editor.PutInt(key, value);
            editor.Commit();
        }

        /// <summary>
        /// Builds the fixed list of eleven provinces, ids 1 to 11, each with a title and a colour
        /// from resources; every call returns new objects, so two callers never share entries.
        /// </summary>
        public List<Province> LoadProvince()
        {
            return new List<Province>
            {
                new Province {ProvinceId = 1, Title = "Anvers", Color=this.Resources.GetColor(Resource.Color.AntwerpenRGB) }, 
                new Province {ProvinceId = 2, Title = "Brabant flamand", Color=this.Resources.GetColor(Resource.Color.BrabantFlamandRGB) }, 
                new Province {ProvinceId = 3, Title = "Brabant wallon", Color=this.Resources.GetColor(Resource.Color.BrabantWallonRGB) }, 
                new Province {ProvinceId = 4, Title = "Bruxelles", Color=this.Resources.GetColor(Resource.Color.BrusselRGB) }, 
                new Province {ProvinceId = 5, Title = "Flandre occidentale", Color=this.Resources.GetColor(Resource.Color.WestVlaanderenRGB) }, 
                new Province {ProvinceId = 6, Title = "Flandre orientale", Color=this.Resources.GetColor(Resource.Color.OostVlaanderenRGB) }, 
                new Province {ProvinceId = 7, Title = "Hainaut", Color=this.Resources.GetColor(Resource.Color.HainautRGB) }, 
                new Province {ProvinceId = 8, Title = "Liège", Color=this.Resources.GetColor(Resource.Color.LiegeRGB) }, 
                new Province {ProvinceId = 9, Title = "Limbourg", Color=this.Resources.GetColor(Resource.Color.LimbourgRGB) }, 
                new Province {ProvinceId = 10, Title = "Luxembourg", Color=this.Resources.GetColor(Resource.Color.LuxembourgRGB) }, 
                new Province {ProvinceId = 11, Title = "Namur", Color=this.Resources.GetColor(Resource.Color.NamurRGB) } 
            };
        }

        /// <summary>
        /// Fills a Stats object from build information and application fields, then posts it as
        /// JSON without waiting; CenterId is always "1", and the account fields other than Username
        /// are left at their defaults.
        /// </summary>
        public void SendStats()
        {
            Stats stats = new Stats();
            stats.CenterId = "1";
            stats.UniqueId = this.UniqueId;
            stats.OsVersion = Build.VERSION.Release;
            stats.OsName = this.Plateform;
            stats.Lang = this.LangString;
            stats.AppVersion = this.AppVersion;

            // Uses the name restored from preferences, or Settings.Username when that name is null
            // or empty.
            stats.Username = string.IsNullOrEmpty(this.Username) ? this.Settings.Username : this.Username;

            stats.DeviceName = Build.Model;
            stats.DeviceManufacturer = Build.Manufacturer;
            stats.DeviceHardwareVersion = Build.Hardware;
            stats.DeviceFirmwareVersion = Build.Product;
            stats.Token = this.Token;

            string json = JsonConvert.SerializeObject(stats);

            var client = new System.Net.WebClient();
            client.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
            client.UploadStringCompleted += client_UploadStringCompleted;
            // UploadStringAsync returns at once; the completed handler runs later.
            client.UploadStringAsync(new System.Uri(this.SendStatsUrl), json);
        }

        /// <summary>
        /// Runs whether the upload succeeded or failed, since e.Error is never read, then chains to
        /// SaveToken.
        /// </summary>
        void client_UploadStringCompleted(object sender, System.Net.UploadStringCompletedEventArgs e)
        {
            this.SaveToken();
        }

        /// <summary>
        /// Does nothing unless both UniqueId and Token are non-empty. Example: UniqueId "abc" and
        /// Token "t1" make a GET request to SaveTokenUrl followed by "abc/t1".
        /// </summary>
        public void SaveToken()
        {
            if (!string.IsNullOrEmpty(this.UniqueId) && !string.IsNullOrEmpty(this.Token))
            {
                var client = new System.Net.WebClient();
                client.DownloadStringCompleted += SaveToken_DownloadStringCompleted;
                client.DownloadStringAsync(new System.Uri(this.SaveTokenUrl + this.UniqueId + "/" + this.Token));
            }
        }

        /// <summary>
        /// The reply and any error are ignored.
        /// </summary>
        void SaveToken_DownloadStringCompleted(object sender, System.Net.DownloadStringCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Returns true only when an active network exists and reports itself connected; a missing
        /// network or any exception gives false.
        /// </summary>
        public bool IsInternetConnection()
        {
            try
            {
                ConnectivityManager connectivityManager = (ConnectivityManager)this.GetSystemService(Context.ConnectivityService);
                NetworkInfo activeNetworkInfo = connectivityManager.ActiveNetworkInfo;
                if (activeNetworkInfo != null && activeNetworkInfo.IsConnected)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
