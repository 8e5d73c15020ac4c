/*
 * Runs the launch sequence: it sets the saved language, checks connectivity, then chains
 * asynchronous web calls to fetch an ad, verify the app's validity, load the user settings,
 * resolve a Facebook identity if needed, and show the ad for a timed period before opening the
 * home page. Each WebClient callback arrives off the UI thread and hands the next step back
 * through RunOnUiThread, so the calls run strictly in the order GetAd, CheckValidity, GetSettings,
 * StartDisplayAd. The ad is held in _melvadorAd between steps, and the static timer and container
 * are shared with the timer callback and the nested image callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Timers;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using InfosRadarsAndroid.Models;
using InfosRadarsAndroid.Helpers;

using UrlImageViewHelper;
using Java.Util;

using Newtonsoft.Json;


namespace InfosRadarsAndroid
{
	/// <summary>
	/// NoHistory keeps this screen out of the back stack, so leaving it for the home or login page
	/// does not let Back return here.
	/// </summary>
	[Activity (Label = "Infos Radars", MainLauncher = true, Theme = "@style/Theme.Splash", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
	public class SplashActivity : BaseActivity
	{
		private ImageView _adImage;
		private Advertisement _melvadorAd;
		/// <summary>
		/// Static so the nested UrlImageViewCallback class can reach it without an instance of this
		/// activity.
		/// </summary>
		private static FrameLayout _adContainer;

		private bool _isWebViewOn;
		/// <summary>
		/// Static and created in StartDisplayAd; its Enabled flag is what StopTimer checks to avoid
		/// navigating twice.
		/// </summary>
		private static System.Timers.Timer _timerLogin;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.AdActivity);

			// Set language
			if (_myApplication.LangString != null) 
			{
				Locale locale = new Locale(_myApplication.LangString);
				Locale.Default = locale;
				Configuration config = new Configuration();
				config.Locale = locale;
				BaseContext.Resources.UpdateConfiguration(config, BaseContext.Resources.DisplayMetrics);
			}
			
			if (_myApplication.IsInternetConnection ()) {
				// A fresh install has no stored identity yet, so it goes straight to login and
				// skips the ad, validity and settings calls.
				if (!_myApplication.IsFreshInstall)
				{
					SetContentView (Resource.Layout.AdActivity);
					RunOnUiThread (() => {
						_adContainer = FindViewById<FrameLayout> (Resource.Id.ad_container);
						_adImage = FindViewById<ImageView> (Resource.Id.ad_image);
						GetAd ();
					});
				}
				else
				{
					Intent newIntent = new Intent (this, typeof(LoginActivity));
					newIntent.AddFlags (ActivityFlags.NewTask | ActivityFlags.ClearTop);
					StartActivity (newIntent);
				}
			} else {
				DialogHelper.Alert(this, "Problème réseau", "Vous n'êtes pas connecté: veuillez vérifier votre connexion internet.",false, (res) => Finish ());
			}
		}

		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			// While the ad's link page is shown, Back moves through the web view's history first
			// and only then leaves for the home page, instead of closing the activity.
			if (keyCode == Keycode.Back && _isWebViewOn)
			{
				WebView webView = FindViewById<WebView>(Resource.Id.ad_web_view);

				if (webView.CanGoBack())
				{
					webView.GoBack();
					return true;
				}
				GoHomePage();
				return true;
			}
			return base.OnKeyDown(keyCode, e);
		}

		/// <summary>
		/// Only starts the request; the chain continues in GetAd_DownloadStringCompleted whatever
		/// the outcome.
		/// </summary>
		private void GetAd()
		{
			WebClient client = new WebClient ();
			client.DownloadStringCompleted += new DownloadStringCompletedEventHandler (GetAd_DownloadStringCompleted);
			client.DownloadStringAsync (new System.Uri (_myApplication.GetAdUrl + _myApplication.UniqueId));
		}

		private void GetAd_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e) {
			// A failed ad download is not fatal: the chain moves on to CheckValidity with
			// _melvadorAd left null, so no ad will be shown.
			if (e.Error != null) {
				RunOnUiThread(() => {
					CheckValidity();//pas de pub
				});
				return;
			}
			else {
				string json = e.Result;

				var serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<Advertisement>>(json);
				if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
				{
					RunOnUiThread (() => {
						// A successful reply without data means there is no ad; the interstitial
						// counter is reset to 0, saved, and an interstitial request is started
						// instead.
						if (serviceResult.ServiceResultData != null)
						{
							_melvadorAd = serviceResult.ServiceResultData;
						}
						else
						{
							_myApplication.InterstitialCounter = 0;
							_myApplication.SetPreferenceInt("InterstitialCounter", _myApplication.InterstitialCounter);
							_myApplication.LoadInterstitialRequest(this);
						}
						CheckValidity();
					});

					return;
				}
			}
			// Reached when the reply's type is not Success; like an error, it continues without an
			// ad.
			RunOnUiThread(() => {
				CheckValidity();//pas de pub
			});
		}

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a pool thread, so the view work is moved to the UI
		/// thread.
		/// </summary>
		private void OnTimedEvent(Object source, ElapsedEventArgs e)
		{
			RunOnUiThread(StopTimer);
		}

		private void StopTimer()
		{
			// The timer keeps firing at each interval until stopped, and a click on the ad layout
			// can call this too; after the first Stop, Enabled is false and later calls return
			// here without a second navigation.
			if (!_timerLogin.Enabled) return; // already gone home, or the ad's link is open
			_timerLogin.Stop();
			GoHomePage();
		}

		private string _checkValidityUrl = "http://api.example/infosRadarsService/checkValidity/";
		private void CheckValidity()
		{
			WebClient client = new WebClient ();
			client.DownloadStringCompleted += new DownloadStringCompletedEventHandler (CheckValidity_DownloadStringCompleted);
			client.DownloadStringAsync (new System.Uri (_checkValidityUrl + _myApplication.UniqueId + "/" + _myApplication.AppVersion));
		}

		private void CheckValidity_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e) {
			if (e.Error != null) {
				RunOnUiThread(() => {
					DialogHelper.Alert (this, "Erreur", "Problème réseau: veuillez vérifier votre connexion internet.",false, (res) => Finish ());
				});
				return;
			}
			else {
				string json = e.Result;

				var serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<String>>(json);
				// Only a Success result lets startup continue; any other result shows the server's
				// message and then opens the store listing, ending the activity if no app can
				// handle that link.
				if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
				{
					RunOnUiThread (() => {
						GetSettings ();
					});

					return;
				}
				else {
					RunOnUiThread (() => {
						DialogHelper.Alert (this, "Attention", serviceResult.ServiceResultMessage, false, (res1) => {
							try {
								var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse("market://details?id=be.zenvitra.InfosRadars"));
								StartActivity(intent);
							}
							catch (Android.Content.ActivityNotFoundException) {
								Finish();
							}
						});
					});
				}
			}
		}


		private void GetSettings()
		{
			WebClient client = new WebClient ();
			client.DownloadStringCompleted += new DownloadStringCompletedEventHandler (client_GetSettingsStringCompleted);
			string url = _myApplication.GetSettingsUrl + _myApplication.UniqueId;
			client.DownloadStringAsync (new System.Uri (url));
		}

		private void client_GetSettingsStringCompleted(object sender, DownloadStringCompletedEventArgs e) {

			if (e.Error != null) {
				RunOnUiThread(() => {
					DialogHelper.Alert (this, "Erreur", "Problème réseau: veuillez vérifier votre connexion internet.",false, (res1) => Finish ());
				});
				return;
			}

			string json = e.Result;

			var serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<Setting>>(json);

			if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
			{
				// A province of 0 from the server is replaced by the first-start default, e.g.
				// server 0 with a first-start default of 3 gives 3.
				_myApplication.Settings.DefaultProvince = serviceResult.ServiceResultData.DefaultProvince == 0 ? _myApplication.DefaultProvinceFirstStart : serviceResult.ServiceResultData.DefaultProvince;

				// Each province listed by the server is marked selected in the local list, matched
				// by ProvinceId.
				foreach (var item in serviceResult.ServiceResultData.UserProvinceNotifications)
				{
					_myApplication.Settings.UserProvinceNotifications.FirstOrDefault(x => x.ProvinceId == item.ProvinceId).IsSelected = true;
				}

				_myApplication.Settings.NotificationSound = serviceResult.ServiceResultData.NotificationSound;
				_myApplication.Settings.IsFacebookUser = serviceResult.ServiceResultData.IsFacebookUser;
				// A Facebook user's name comes from the Facebook call, which then starts the ad
				// itself; other users take the name from the settings reply.
				if (_myApplication.Settings.IsFacebookUser)
				{
					GetFacebookUser();
				}
				else
				{
					_myApplication.Settings.Username = serviceResult.ServiceResultData.Username;
					_myApplication.Username = _myApplication.Settings.Username;
					RunOnUiThread(() => {
						StartDisplayAd();
					});
				}

				return;
			}

			// A settings reply that is not Success clears the stored login and returns to the
			// login page.
			RunOnUiThread(() => {
				ResetLoginInfos();
			});
		}

		private void StartDisplayAd()
		{
			if(_melvadorAd != null)
			{
				var adLayout = FindViewById<FrameLayout>(Resource.Id.ad_layout);
				// A tap anywhere on the ad layout ends the display early through the same
				// StopTimer path the timer uses.
				adLayout.Click += (sender, e) =>
				{
					this.StopTimer();
				};

				if (!string.IsNullOrEmpty(_melvadorAd.LinkUrl)) 
				{
					var adImage = FindViewById<ImageView>(Resource.Id.ad_image);
					// Opening the link stops the timer first so the timer cannot move to the home
					// page while the page is being read; the web view replaces the ad container
					// and Back handling switches to it.
					adImage.Click += (sender, e) =>
					{
						_timerLogin.Stop();
						RecordAdClick();
						_isWebViewOn = true;
						var webView = FindViewById<WebView>(Resource.Id.ad_web_view);
						webView.SetWebViewClient(new WebViewClient());
						webView.Visibility = ViewStates.Visible;
						webView.Settings.JavaScriptEnabled = true;
						_adContainer.Visibility = ViewStates.Invisible;
						webView.LoadUrl(_melvadorAd.LinkUrl);
					};
				}

				// The density is matched as text, e.g. 1.5 becomes "1.5" and picks UrlLarge; a
				// density such as 3 falls to the default and also uses UrlLarge.
				var ratio = this.Resources.DisplayMetrics.Density;
				switch (ratio.ToString ()) {
				case "1":
					_adImage.SetUrlDrawable (_melvadorAd.UrlNormal, new UrlImageViewCallback ());
					break;
				case "1.5":
					_adImage.SetUrlDrawable (_melvadorAd.UrlLarge, new UrlImageViewCallback ());
					break;
				case "2":
					_adImage.SetUrlDrawable (_melvadorAd.UrlXLarge, new UrlImageViewCallback ());
					break;
				default:
					_adImage.SetUrlDrawable (_melvadorAd.UrlLarge, new UrlImageViewCallback ());
					break;
				}
				RecordAdImpression ();
				// Duration is in seconds, e.g. a Duration of 5 gives a 5000 ms interval before the
				// home page opens.
				_timerLogin = new System.Timers.Timer(_melvadorAd.Duration * 1000);
				_timerLogin.Elapsed += OnTimedEvent;
				_timerLogin.Start();
			}
			else
			{
				// With no ad, the flag is set so the interstitial is shown later, and the home
				// page opens at once.
				_myApplication.NeedInterstitialAdGoogle = true;
				GoHomePage ();
			}
		}
			
		/// <summary>
		/// Keeps the ad container hidden until the image has loaded, then shows it.
		/// </summary>
		public class UrlImageViewCallback : IUrlImageViewCallback
		{
			public void OnLoaded(ImageView imageView, Android.Graphics.Drawables.Drawable loadedDrawable, string url, bool loadedFromCache)
			{
				if(_adContainer != null)
				{
					_adContainer.Visibility = ViewStates.Visible;
				}
			}
		}

		// ************ Record ad ************ //
		private void RecordAdImpression()
		{
			WebClient client = new WebClient ();
			client.DownloadStringCompleted += new DownloadStringCompletedEventHandler (RecordAdImpression_DownloadStringCompleted);
			client.DownloadStringAsync (new System.Uri (_myApplication.RecordAdImpressionUrl + _myApplication.UniqueId + "/" + _melvadorAd.Id));
		}

		/// <summary>
		/// The reply is ignored; the handler only detaches itself from the client.
		/// </summary>
		private void RecordAdImpression_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e) {
			((WebClient)sender).DownloadStringCompleted -= RecordAdImpression_DownloadStringCompleted;
		}

		private void RecordAdClick()
		{
			WebClient client = new WebClient ();
			client.DownloadStringCompleted += new DownloadStringCompletedEventHandler (RecordAdClick_DownloadStringCompleted);
			client.DownloadStringAsync (new System.Uri (_myApplication.RecordAdClickUrl + _myApplication.UniqueId + "/" + _melvadorAd.Id));
		}

		private void RecordAdClick_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e) {
			((WebClient)sender).DownloadStringCompleted -= RecordAdClick_DownloadStringCompleted;
		}

		private void GetFacebookUser()
		{
			_myApplication.fb = new Facebook.FacebookClient (_myApplication.AccessToken);
			// The continuation runs off the UI thread, so every screen change inside it goes
			// through RunOnUiThread.
			_myApplication.fb.GetTaskAsync ("me").ContinueWith (t => {
				if (!t.IsFaulted) {
					var result = (IDictionary<string, object>) t.Result;

					_myApplication.FacebookUser = result;
					// The name and id are read from the "me" result dictionary and copied into
					// both the application and its settings.
					_myApplication.Username = (string) result["name"];
					_myApplication.FacebookUserId = (string) result["id"];
					_myApplication.Settings.IsFacebookUser = true;
					_myApplication.Settings.Username = _myApplication.Username;
					RunOnUiThread(() => {
						StartDisplayAd();
					});
				} else {
					RunOnUiThread(() => {
						DialogHelper.Alert (this, "Reconnexion requise", "La connexion à votre compte est expirée, vous allez être redirigé vers la page de login pour une reconnexion.",false, (res) => ResetLoginInfos ());
					});
				}
			});
		}

		private void ResetLoginInfos()
		{
			// The stored identifiers and token are cleared and the fresh-install flag set, so the
			// next launch also goes straight to login; preferences are then reloaded into memory
			// before the login page starts.
			_myApplication.SetPreference ("UniqueId", null);
			_myApplication.SetPreference ("AccessToken", null);
			_myApplication.AccessToken = null;
			_myApplication.SetPreference ("IsFreshInstall", "true");
			_myApplication.IsFreshInstall = true;
			Finish ();
			_myApplication.LoadPreferences ();
			var loginIntent = new Intent (this, typeof(LoginActivity));
			loginIntent.AddFlags (ActivityFlags.NewTask | ActivityFlags.ClearTop);
			StartActivity (loginIntent);
		}

		private void GoHomePage()
		{
			StartActivity(typeof(HomePageActivity));
		}
	}
}
