/*
 * Registers a new account and, separately, can load a user's stored settings. OnCreate builds the
 * form and the year-of-birth spinner. RegisterInfosRadars checks the fields, fills a Stats object
 * and posts it as JSON, and client_UploadStringCompleted reads the service's result envelope to
 * show either success, closing the screen after the alert, or the returned message. GetSettings
 * and client_GetSettingsStringCompleted form a second request-then-apply pair that copies the
 * downloaded settings into the application object and opens HomePageActivity. Both pairs use the
 * inherited progress dialog, showing it before the request and dismissing it in the callback.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using InfosRadarsAndroid.Helpers;
using InfosRadarsAndroid.Models;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Linq;

namespace InfosRadarsAndroid
{
    /// <summary>
    /// NoHistory means Android drops this activity from the back stack once the user leaves it.
    /// </summary>
    [Activity(Label = "Infos Radars", Theme = "@style/Theme.Common", NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class RegisterActivity : BaseActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.RegisterLayout);

            var btnRegister = FindViewById<Button>(Resource.Id.btnRegister);
            btnRegister.Click += (sender, e) => RegisterInfosRadars();

            var spnYearOfBirth = FindViewById<Spinner>(Resource.Id.spnYearOfBirth);
            List<int> years = new List<int>();
            // The upper bound is exclusive, so the list runs from the first year up to one below
            // the bound, 63 entries, and the first entry is selected by default.
            for (int i = 1950; i < 2013; i++)
                years.Add(i);

            ArrayAdapter<int> yearAdapter = new ArrayAdapter<int>(this, Android.Resource.Layout.SimpleSpinnerItem, years);
            yearAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spnYearOfBirth.Adapter = yearAdapter;
        }

        private void RegisterInfosRadars()
        {
            var user = new Stats();
            user.Username = FindViewById<EditText>(Resource.Id.txtCreatePseudo).Text;
            user.Email = FindViewById<EditText>(Resource.Id.txtCreateEmail).Text;
            user.Password = FindViewById<EditText>(Resource.Id.txtCreatePassword).Text;
            var confirmPassword = FindViewById<EditText>(Resource.Id.txtConfirmPassword).Text;
            user.PostCode = FindViewById<EditText>(Resource.Id.txtPostalCode).Text;

            // Username and email are required; an empty password is accepted when the confirmation
            // is empty too.
            if (string.IsNullOrEmpty(user.Username) || string.IsNullOrEmpty(user.Email))
            {
                DialogHelper.Alert(this, "Attention", Resources.GetString(Resource.String.UsernameAndEmailRequired), false, res => { });
                return;
            }

            // Plain string comparison, so differences in case or spacing also count as a mismatch.
            if (user.Password != confirmPassword)
            {
                DialogHelper.Alert(this, "Attention", Resources.GetString(Resource.String.DifferentPassword), false, res => { });
                return;
            }

            var spnYearOfBirth = FindViewById<Spinner>(Resource.Id.spnYearOfBirth);
            // Only the year is chosen; it is stored as the first day of that year.
            if (spnYearOfBirth.SelectedItem != null)
                user.YearOfBirth = new DateTime((int)spnYearOfBirth.SelectedItem, 1, 1);

            var rbMen = (RadioButton)FindViewById(Resource.Id.radioMen);
            var rbWoman = (RadioButton)FindViewById(Resource.Id.radioWoman);
            // When neither button is checked, Gender is left unset.
            if (rbMen.Checked)
                user.Gender = "M";
            else if (rbWoman.Checked)
                user.Gender = "F";

            // CenterId is always "1" and UniqueId is sent explicitly as null; the OS name comes
            // from the application.
            user.CenterId = "1";
            user.UniqueId = null;
            user.OsName = _myApplication.Plateform;

            string dataToSend = JsonConvert.SerializeObject(user);
            _progressDialog.SetMessage(this.Resources.GetString(Resource.String.Loading));
            _progressDialog.Show();
            WebClient webClient = new WebClient();
            // Declares the body as JSON for the registration endpoint.
            webClient.Headers[HttpRequestHeader.ContentType] = "application/json";
            webClient.UploadStringCompleted += client_UploadStringCompleted;
            webClient.UploadStringAsync(new Uri(_myApplication.RegisterInfosRadarsUrl), dataToSend);
        }

        void client_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            // The dismissal is queued on the UI thread before any alert below, so the alert is not
            // covered by the progress dialog.
            RunOnUiThread(() => _progressDialog.Dismiss());

            if (e.Error != null)
            {
                RunOnUiThread(() => DialogHelper.Alert(this, "Erreur", e.Error.Message, false, res => { }));
            }
            else
            {
                string result = e.Result;
                // The response is an envelope with a numeric result type and a message; success
                // means the type equals ServiceResultType.Success cast to int.
                var serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<string>>(result);
                if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
                {
                    // The screen closes only when the user dismisses the success alert.
                    RunOnUiThread(() => DialogHelper.Alert(this, Resources.GetString(Resource.String.Bravo),
                                                Resources.GetString(Resource.String.AccountRegisterSuccess), false, res => Finish()));
                }
                else
                {
                    RunOnUiThread(() => DialogHelper.Alert(this, "Attention", serviceResult.ServiceResultMessage, false, res => { }));
                }
            }
        }

        private void GetSettings()
        {
            _progressDialog.SetMessage(Resources.GetString(Resource.String.Loading));
            _progressDialog.Show();
            var webClient = new WebClient();
            webClient.DownloadStringCompleted += client_GetSettingsStringCompleted;
            // The settings URL is formed by appending the UniqueId straight to the base URL.
            string urlGetSettings = _myApplication.GetSettingsUrl + _myApplication.UniqueId;
            webClient.DownloadStringAsync(new Uri(urlGetSettings));
        }

        void client_GetSettingsStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            RunOnUiThread(() => _progressDialog.Dismiss());

            if (e.Error != null)
            {
                RunOnUiThread(() => DialogHelper.Alert(this, "Erreur", e.Error.Message, false, res => Finish()));
            }
            else
            {
                string result = e.Result;
                var serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<Setting>>(result);
                if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
                {
                    // A stored default of 0 means none was saved, so the first-start default is
                    // used instead; a stored 4 is kept as 4.
                    _myApplication.Settings.DefaultProvince = serviceResult.ServiceResultData.DefaultProvince == 0 
                                                                ? _myApplication.DefaultProvinceFirstStart 
                                                                : serviceResult.ServiceResultData.DefaultProvince;

                    // Marks each returned province as selected in the local list by ProvinceId;
                    // selections already set locally are not cleared.
                    foreach (var item in serviceResult.ServiceResultData.UserProvinceNotifications)
                        _myApplication.Settings.UserProvinceNotifications.FirstOrDefault(x=>x.ProvinceId == item.ProvinceId).IsSelected = true;

                    _myApplication.Settings.NotificationSound = serviceResult.ServiceResultData.NotificationSound;
                    _myApplication.Settings.Username = serviceResult.ServiceResultData.Username;
                    _myApplication.Username = serviceResult.ServiceResultData.Username;
                    _myApplication.Settings.IsFacebookUser = serviceResult.ServiceResultData.IsFacebookUser;
                    // The username is saved to preferences as well as kept in memory on the
                    // application.
                    _myApplication.SetPreference("Username", _myApplication.Username);
                    
                    Finish();
                    var intent = new Intent(this, typeof (HomePageActivity));
                    // ClearTop removes any activities above an existing HomePageActivity, and
                    // NewTask starts it as a new task when needed.
                    intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                    StartActivity(intent);
                }
                else
                {
                    // On a service-reported failure the message is shown, and the screen closes
                    // when it is dismissed.
                    RunOnUiThread(() => DialogHelper.Alert(this, "Attention", serviceResult.ServiceResultMessage, false, res => Finish()));
                }
            }
        }
    }
}
