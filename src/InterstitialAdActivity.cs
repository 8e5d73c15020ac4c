using System;
using System.Net;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using InfosRadarsAndroid.Helpers;

namespace InfosRadarsAndroid
{
	/// <summary>
	/// Information: this class shows an interstitial ad. 
	/// </summary>
	[Activity(Label = "Infos Radars", Theme = "@style/Theme.Common", NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class InterstitialAdActivity : BaseActivity
	{
		#region Events.
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.InterstitialAd);
			
			this.ShowGoogleAd();
		}

		protected override void OnDestroy()
		{
			_myApplication.AdGoogle.DismissScreen -= AdGoogle_DismissScreen;
			base.OnDestroy();
		}
		
		#endregion
		
		
		#region Private methods.
		
		private void ShowGoogleAd()
		{
			// The handler on the shared ad is removed in OnDestroy, so no finished activity stays
			// attached to it.
			_myApplication.AdGoogle.DismissScreen += AdGoogle_DismissScreen;
			// The interstitial is owned by the application and must be loaded elsewhere before
			// this runs.
			_myApplication.AdGoogle.Show();
			
			// The impression is recorded when Show is called, not when the user dismisses the ad.
			this.RecordAdImpression();
		}
		
		/// <summary>
		/// Records the ad impression.
		/// </summary>
		private void RecordAdImpression()
		{
			WebClient client = new WebClient();
			client.DownloadStringCompleted += client_DownloadStringCompleted;
			// The URL is base URL, device id, then "/0", e.g. base + id + "/0"; the trailing 0 is
			// passed as a literal.
			client.DownloadStringAsync(new System.Uri(_myApplication.RecordAdImpressionUrl + _myApplication.UniqueId + "/" + 0));
		}
		
		/// <summary>
		/// Handles when download string is completed.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
		{
			// Unsubscribing lets the client be collected; the response itself is ignored.
			((WebClient)sender).DownloadStringCompleted -= client_DownloadStringCompleted;
		}

		/// <summary>
		/// Go to home page. 
		/// </summary>
		private void GoHomePage()
		{
			// NoHistory plus Finish returns to whatever activity started the ad.
			Finish();
		}
		
		#endregion


		#region Private event methods.

		private void AdGoogle_DismissScreen(object sender, Com.Google.Ads.DismissScreenEventArgs e)
		{
			GoHomePage();
		}

		#endregion
	}
}
