/*
 * Lets the user write an incident report, pick a province and post it to a remote service.
 * OnCreate fills the province spinner from the application settings, pre-fills the text box and
 * wires the two buttons. The post button checks the text, asks for confirmation, resets the
 * completion counters and calls PostOnMelvador, which uploads an IncidentToSend as JSON. The
 * upload callback either shows the error or increments _servicesFeedCounter and calls
 * CheckServicesFeedCounter, which closes the screen once the expected number of posts has
 * finished.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using InfosRadarsAndroid.Helpers;
using System.Collections.Generic;
using Facebook;
using Newtonsoft.Json;
using System.Net;

namespace InfosRadarsAndroid
{
    [Activity(Label = "Infos Radars", Theme = "@style/Theme.Common", ScreenOrientation = ScreenOrientation.Portrait)]
    public class NewIncidentActivity : Android.App.Activity
    {
        /// <summary>
        /// Application object shared between screens, holding the settings, user identity and
        /// values handed to this screen.
        /// </summary>
        private MyApplication _myApplication;
        private ProgressDialog _progressDialog;
        /// <summary>
        /// Number of posts that have finished; compared against _servicesFeedTotalCounter in
        /// CheckServicesFeedCounter.
        /// </summary>
        private int _servicesFeedCounter;
	    /// <summary>
	    /// Number of posts that must finish before the screen closes.
	    /// </summary>
	    private int _servicesFeedTotalCounter;
        private string _sendPostUrl = "http://incidents.example/facebookService/sendPost";
        /// <summary>
        /// Kept as a field because PostOnMelvador reads its selected title to look up the province
        /// ID.
        /// </summary>
        private Spinner _defaultProvince;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

            _myApplication = (MyApplication)this.Application;

            _progressDialog = new ProgressDialog(this);
            
            SetContentView (Resource.Layout.NewIncidentLayout);
            // Spinner entries are the UserProvinceNotifications titles in list order, so position
            // i shows the i-th province of the settings list.
            ArrayAdapter<string> provinceArrayAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem
                                                                                        , _myApplication.Settings.UserProvinceNotifications.Select(x => x.Title).ToList());
            provinceArrayAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

		    _defaultProvince = FindViewById<Spinner>(Resource.Id.spnDefaultProvince);
			_defaultProvince.Adapter = provinceArrayAdapter;
            // DefaultProvince is treated as a 1-based position: a value of 3 selects index 2, the
            // third title.
            _defaultProvince.SetSelection((_myApplication.Settings.DefaultProvince- 1), false);

            var postIncidentButton = FindViewById<FrameLayout>(Resource.Id.btnPostNewIncident);
            postIncidentButton.Click += (sender, e) =>
            {
                var incidentTxt = FindViewById<EditText>(Resource.Id.txtNewIncident).Text;
                // Rejects text that is empty, shorter than 20 characters, or identical to one of
                // the three subtitle resources; a 19-character message is refused, a 20-character
                // one passes this check.
                if (string.IsNullOrEmpty(incidentTxt) || incidentTxt.Length < 20 || Resources.GetString(Resource.String.INC_SubTitle) == incidentTxt
                    || Resources.GetString(Resource.String.RSC_SubTitle) == incidentTxt || Resources.GetString(Resource.String.OBS_SubTitle) == incidentTxt)
                {
                    RunOnUiThread(() => DialogHelper.Alert(this, "Attention", Resources.GetString(Resource.String.SpamNewPost), false, res => { }));
                    return;
                }
                // Sending starts only when the confirmation returns Ok; any other answer leaves
                // the screen and the typed text as they are.
                RunOnUiThread(() => DialogHelper.Alert(this, Resources.GetString(Resource.String.WarningSendIncidentTitle),
                    Resources.GetString(Resource.String.WarningSendIncidentMessage), true, result =>
                    {
                        if (result == Result.Ok)
                        {
                            _progressDialog.SetMessage(Resources.GetString(Resource.String.Loading));
                            _progressDialog.Show();
                            // Counters are reset on every confirmed send, so a retry after a
                            // failed upload starts from zero; the total is 1 because only one post
                            // is started here.
                            _servicesFeedCounter = 0;
                            _servicesFeedTotalCounter = 1;
                            PostOnMelvador();
                        }
                    }));
            };

            var cancelIncidentButton = FindViewById<FrameLayout>(Resource.Id.btnCancelNewIncident);
            cancelIncidentButton.Click += (s, e) =>
            {
                // Closes the screen without sending; the typed text is not kept.
                Finish();    
            };
            
            var incidentTextBox = FindViewById<EditText>(Resource.Id.txtNewIncident);
            // If this pre-filled text is left unchanged and equals one of the subtitle resources,
            // the post button refuses it.
            incidentTextBox.Text = _myApplication.NewIncidentPreText;
		}

        private void PostOnFacebook()
        {
            var incidentMessage = FindViewById<EditText>(Resource.Id.txtNewIncident).Text;
            // Posts the message to the fan page feed with the user's access token, together with
            // the sender's ID and name.
            var client = new FacebookClient(_myApplication.AccessToken);
            var parameters = new Dictionary<string, object>();
            parameters["message"] = incidentMessage;
            parameters["from_id"] = _myApplication.FacebookUserId;
            parameters["from_name"] = _myApplication.Username;
            client.PostTaskAsync(string.Format("{0}/feed", _myApplication.FanPageId), parameters)
            .ContinueWith(t =>
            {
	            // A failed post is still counted, so with a total of 1 the counter reaches 1 and
	            // the screen closes behind the error alert.
	            if (t.IsFaulted)
	            {
		            RunOnUiThread(() => DialogHelper.Alert(this, Resources.GetString(Resource.String.SendIncidentErrorTitle), "Reason: " + t.Exception.Message, false, res => { }));
	            }
	            _servicesFeedCounter++;
	            CheckServicesFeedCounter();
            });
        }

        /// <summary>
        /// Does nothing until every expected post is counted; then it raises NeedToRefreshHome,
        /// hides the progress dialog and closes the screen.
        /// </summary>
        private void CheckServicesFeedCounter()
        {
            if (_servicesFeedCounter == _servicesFeedTotalCounter)
            {
                _myApplication.NeedToRefreshHome = true;
                _progressDialog.Dismiss();
                Finish();
            }
        }
        
        private void PostOnMelvador()
        {
            var incidentMessage = FindViewById<EditText>(Resource.Id.txtNewIncident).Text;
            var incidentToSend = new IncidentToSend()
                                 {
                                     from_name = _myApplication.Username,
                                     category = _myApplication.NewIncidentCategory.ToString(),
                                     from_id = _myApplication.FacebookUserId,
                                     message = incidentMessage,
                                     UniqueId = _myApplication.UniqueId,
                                     Plateform = _myApplication.Plateform,
                                     ProvinceId = _myApplication.Settings.UserProvinceNotifications.FirstOrDefault(x => x.Title == (string)_defaultProvince.SelectedItem).ProvinceId
                                 };

            // The serializer writes the property names as declared, so the JSON keys mix casing
            // exactly as in IncidentToSend.
            string incidentJson = JsonConvert.SerializeObject(incidentToSend);
            WebClient client = new WebClient();
            client.UploadStringCompleted += client_UploadStringCompleted;
            // Returns at once; the outcome arrives in client_UploadStringCompleted.
            client.UploadStringAsync(new Uri(_sendPostUrl), incidentJson);
        }

        void client_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // The screen stays open with the message typed, so that it can be sent again.
                RunOnUiThread(() =>
                {
                    _progressDialog.Dismiss();
                    DialogHelper.Alert(this, "Erreur", e.Error.Message, false, res => { });
                });
            }
            else
            {
                // A successful upload counts as one finished post; with a total of 1 this closes
                // the screen.
                _servicesFeedCounter++;
                CheckServicesFeedCounter();
            }
        }
        /// <summary>
        /// JSON body of the incident upload; category holds NewIncidentCategory as text.
        /// </summary>
        public class IncidentToSend
        {
            public string from_name { get; set; }
            public string from_id { get; set; }
            public string message { get; set; }
            public string UniqueId { get; set; }
            public string category { get; set; }
            public string Plateform { get; set; }
            public int ProvinceId { get; set; }
        }
	}
}
