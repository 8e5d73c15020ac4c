/*
 * Login screen with two routes: Facebook sign-in through a web-view auth activity, or the app's
 * own account login screen. After a successful Facebook result it saves the access token. It then
 * fetches the "me" profile and stores its name and id on the shared application object and in
 * preferences. Next it posts those details to the registration URL; the unique id returned is
 * saved before the home page opens. Every failure along this path shows an alert instead.
 */
using System;
using System.Collections.Generic;
using System.Net;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Facebook;
using Newtonsoft.Json;

using UrlImageViewHelper;

using InfosRadarsAndroid.Models;
using InfosRadarsAndroid.Helpers;



namespace InfosRadarsAndroid
{
    [Activity(Label = "Infos Radars", Theme = "@style/Theme.Common", ScreenOrientation = ScreenOrientation.Portrait)]

    public class LoginActivity : BaseActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.login);

            //facebook
            Button btnFb = FindViewById<Button>(Resource.Id.btnLoginFacebook);
            btnFb.Click += (sender, e) =>
            {
                Intent intent = new Intent(this, typeof(FBWebViewAuthActivity));
                intent.PutExtra("AppId", _myApplication.AppId);
                intent.PutExtra("ExtendedPermissions", _myApplication.ExtendedPermissions);
                // Request code 0 is never checked in OnActivityResult; only resultCode decides
                // what happens.
                StartActivityForResult(intent, 0);
            };

            //infos radars
            Button btnLoginAccount = FindViewById<Button>(Resource.Id.btnLoginInfosRadars);
            btnLoginAccount.Click += (sender, e) =>
            {
                StartActivity(typeof(LoginInfosRadarsActivity));
            };
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The shared application object can flag the whole app to close. Checking that flag
            // here means this screen also closes when it comes back to the front.
            if (_myApplication.ForceToKillApp)
            {
                Finish();
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only Ok and Canceled are handled; any other result code does nothing.
            switch (resultCode)
            {
                case Result.Ok:
                    //success

                    _progressDialog.SetMessage("chargement...");
                    _progressDialog.Show();

                    // On Ok, the auth activity is expected to return the token as the
                    // "AccessToken" extra.
                    _myApplication.AccessToken = data.GetStringExtra("AccessToken");

                    //créer le client ré fb pour récupérer les infos user
                    _myApplication.fb = new FacebookClient(_myApplication.AccessToken);

                    //sauvegarder le token facebook
                    _myApplication.SetPreference("AccessToken", _myApplication.AccessToken);


                    //récupérer les infos du user
                    _myApplication.fb.GetTaskAsync("me")
                        .ContinueWith(t =>
                        {
                            // The continuation runs on a worker thread. The error path therefore
                            // marshals its dialog work to the UI thread. The success path leaves
                            // the progress dialog open until registration completes.
                            if (!t.IsFaulted)
                            {
                                IDictionary<string, object> result = (IDictionary<string, object>)t.Result;
                                _myApplication.FacebookUser = result;
                                // The "name" and "id" entries are read by indexer and cast to
                                // string, so the profile must contain both.
                                _myApplication.Username = (string)result["name"];

                                //sauvegarder le user name facebook
                                _myApplication.SetPreference("Username", _myApplication.Username);

                                _myApplication.FacebookUserId = (string)result["id"];

                                //mark user as facebook user in settings
                                _myApplication.Settings.IsFacebookUser = true;

                                //register user to svc
                                RegisterFacebook();
                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    _progressDialog.Dismiss();
                                    DialogHelper.Alert(this, GetString(Resource.String.error), "Reason: " + t.Exception.Message, false, (res) => { });
                                });
                            }
                        });
                    break;

                case Result.Canceled:
                    //unsuccess
                    DialogHelper.Alert(this, GetString(Resource.String.error), GetString(Resource.String.error_login_user_cancel), false, (res) => { });
                    break;
            }

        }

        private void RegisterFacebook()
        {
            // The request body is a JSON object with the FacebookUserId and FacebookUserName
            // properties.
            string userDetails = JsonConvert.SerializeObject(new { FacebookUserId = _myApplication.FacebookUserId, FacebookUserName = _myApplication.Username });

            WebClient wc = new WebClient();
            wc.UploadStringCompleted += RegisterFacebook_UploadStringCompleted;
            // UploadStringAsync with no method argument sends a POST. Its completion is handled by
            // RegisterFacebook_UploadStringCompleted.
            wc.UploadStringAsync(new Uri(_myApplication.RegisterFacebookUrl), userDetails);
        }

        private void RegisterFacebook_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            // The progress dialog is dismissed first, whatever the outcome.
            RunOnUiThread(() => _progressDialog.Dismiss());

            if (e.Error != null)
            {
                Action goOffline = () =>
                {
                    //show message error
                    DialogHelper.Alert(this, "Attention", "Impossible de se connecter à internet. Vérifiez votre connexion et réessayez.", false, res => Finish());
                };
                RunOnUiThread(goOffline);
                return;
            }

            var result = e.Result;
            // The reply must deserialize to a service result whose data, on success, is the user's
            // unique id.
            MelvadorServiceResult<string> serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<string>>(result);

            if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
            {
                _myApplication.UniqueId = serviceResult.ServiceResultData;
                _myApplication.SetPreference("UniqueId", _myApplication.UniqueId);

                //login successfull => go to homepage
                Action goToHomePage = () =>
                    {
                        // This login screen is finished before the home page starts. NewTask with
                        // ClearTop brings up HomePageActivity and clears any activities stacked
                        // above an existing instance.
                        Finish();

                        Intent homePageIntent = new Intent(this, typeof(HomePageActivity));
                        homePageIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                        StartActivity(homePageIntent);
                    };
                RunOnUiThread(goToHomePage);
            }
            else
            {
                // Any non-success result shows the same connectivity message as a network error.
                // Tapping Ok then closes this screen.
                Action goOffline = () =>
                    {
                        DialogHelper.Alert(this, "Attention", "Impossible de se connecter à internet. Vérifiez votre connexion et réessayez.", false, res => Finish());
                    };
                RunOnUiThread(goOffline);
            }
        }
    }
}
