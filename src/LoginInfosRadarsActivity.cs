/*
 * Signs a user in against the web service, with side paths for a forgotten password and for
 * resending an email verification. The Connect button checks both fields and requests the login
 * URL; on success the returned unique id goes into the application object and preferences, then
 * GetSettings fetches that user's settings with it, copies them into the application settings and
 * replaces this screen with the home page. An unverified-email answer offers ResendEmail instead.
 * Each request shows the shared progress dialog first and dismisses it when the answer or error
 * arrives.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Net.Http;
using Newtonsoft.Json;
using InfosRadarsAndroid.Models;
using InfosRadarsAndroid.Helpers;
using Android.Content.PM;
using System.Net;

namespace InfosRadarsAndroid
{
    [Activity(Label = "Infos Radars", Theme = "@style/Theme.Common", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginInfosRadarsActivity : BaseActivity
	{
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.login_page);

			// OnClick event
            Button btnConnect = FindViewById<Button>(Resource.Id.btnConnect);
            btnConnect.Click += (object sender, EventArgs e) => LoginInfosRadars();

			// Lost password
			Button btnForgottenPassword = FindViewById<Button>(Resource.Id.btnLostPassword);
			btnForgottenPassword.Click += delegate { AskEmailForForgottenPassword(); };

			// Create account 
			Button btnCreateAccount = FindViewById<Button>(Resource.Id.btnCreateAccount);
			// Registration opens as a separate screen, and this activity stays on the back stack
			// beneath it.
			btnCreateAccount.Click += delegate 
            { 
                StartActivity(typeof(RegisterActivity)); 
            };
        }

	    /// <summary>
	    /// Asks for an email in a dialog with one text field; only a non-empty entry is sent to
	    /// CallResetPassword, otherwise a missing-email alert is shown and nothing is requested.
	    /// </summary>
	    private void AskEmailForForgottenPassword()
	    {
		    AlertDialog.Builder alert = new AlertDialog.Builder (this);
		    alert.SetTitle ("Attention");
            alert.SetMessage(Resources.GetString(Resource.String.forgotten_password_alert_text));

		    EditText input = new EditText(this); 
		    alert.SetView (input);

            alert.SetPositiveButton("OK", (sender, e) => 
            { 
                if (!string.IsNullOrEmpty(input.Text)) 
                {
                    CallResetPassword(input.Text);
                }
				else
				{
					DialogHelper.Alert(this, "Attention", Resources.GetString(Resource.String.missing_email), false, res => { });
				}
            });

            alert.Show();
	    }

        /// <summary>
        /// Errors are caught here because async void gives the caller no task to observe; the
        /// server's message is shown whatever its result type, and a failed request shows the
        /// exception text instead.
        /// </summary>
        async void CallResetPassword(string email)
        {
            using (var httpClient = new HttpClient())
            {
                try
                {
                    RunOnUiThread(() =>
                    {
                        _progressDialog.SetMessage(Resources.GetString(Resource.String.loading));
                        _progressDialog.Show();
                    });

                    var response = await httpClient.GetStringAsync(_myApplication.ForgetPasswordUrl + Uri.EscapeDataString(email));
                    var serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<string>>(response);

                    DialogHelper.Alert(this, "Attention", serviceResult.ServiceResultMessage, false, res => { });
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        DialogHelper.Alert(this, "Erreur", ex.Message, false, res => { });
                    });
                }
                finally
                {
                    // The finally block dismisses the dialog after success and failure alike.
                    RunOnUiThread(() => _progressDialog.Dismiss());
                }
            }
        }

        /// <summary>
        /// Reads both fields at tap time; an empty email or password stops here with an alert,
        /// before any dialog is shown or request is sent.
        /// </summary>
        void LoginInfosRadars()
        {
            var email = FindViewById<EditText>(Resource.Id.etxtUsername).Text;
            var password = FindViewById<EditText>(Resource.Id.etxtPassword).Text;

            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
			{
                DialogHelper.Alert(this, "Attention", Resources.GetString(Resource.String.missing_email_or_password), false, res => { });
			}
			else 
			{
                _progressDialog.SetMessage(Resources.GetString(Resource.String.loading));
                _progressDialog.Show();

                var client = new WebClient();
                client.DownloadStringCompleted += LoginInfosRadars_DownloadStringCompleted;

                // Only the hash from PasswordHelper goes into the URL, never the typed password;
                // the escaped email and the hash are joined as two path segments, email then hash.
                var passwordHashed = PasswordHelper.GetSHA1HashData(password);

                client.DownloadStringAsync(new Uri(_myApplication.LoginInfosRadarsUrl + Uri.EscapeDataString(email) + "/" + passwordHashed));
			}
        }


	    /// <summary>
	    /// Handles the login answer: the dialog is dismissed first and a transport error ends with
	    /// its message; otherwise the JSON result type chooses between success, email not verified,
	    /// and any other type, which is shown as the server message.
	    /// </summary>
	    private void LoginInfosRadars_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
	    {
            RunOnUiThread(() => _progressDialog.Dismiss());

	        if (e.Error != null)
	        {
                RunOnUiThread(() =>
	            {
                    DialogHelper.Alert(this, "Erreur", e.Error.Message, false, res => { });
	            });

                return;
	        }

            var result = e.Result;
            // The result type arrives as an int and is compared against the integer values of
            // ServiceResultType.
            var serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<string>>(result);

			// Success with uniqueid returned
			if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
			{
                RunOnUiThread(() =>
                {
                    // The id is kept in memory and saved under the "UniqueId" preference before
                    // GetSettings runs, because GetSettings builds its URL from it.
                    _myApplication.UniqueId = serviceResult.ServiceResultData;

                    _myApplication.SetPreference("UniqueId", _myApplication.UniqueId);

                    GetSettings();
                });
			}
			// Email not verified
			else if (serviceResult.ServiceResultType == (int)ServiceResultType.EmailNotVerified)
			{
                RunOnUiThread(() =>
				{
					AlertDialog.Builder alert = new AlertDialog.Builder (this);
					alert.SetTitle ("Attention");
					alert.SetMessage(serviceResult.ServiceResultMessage + "\n\n" + Resources.GetString(Resource.String.do_you_want_to_receive_new_email_verification));
					// Yes calls ResendEmail, which rereads the username field, so the address used
					// is whatever that field holds when Yes is tapped.
					alert.SetPositiveButton(Resources.GetString(Resource.String.yes), (s, ee) => ResendEmail());
					alert.SetNegativeButton(Resources.GetString(Resource.String.no), (s, ee) => { });
					alert.Show();
				});
			}
			// Error
			else 
			{
                RunOnUiThread(() =>
				{
					DialogHelper.Alert(this, "Attention", serviceResult.ServiceResultMessage, false, res => { });
				});
			}
	    }

        /// <summary>
        /// Asks the server to send a new verification email to the address in the username field;
        /// success shows a fixed confirmation text, any other result type shows the server message,
        /// and an exception shows its text.
        /// </summary>
        async void ResendEmail()
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    RunOnUiThread(() =>
                    {
                        _progressDialog.SetMessage(Resources.GetString(Resource.String.loading));
                        _progressDialog.Show();
                    });

                    //hold username
                    string email = FindViewById<EditText>(Resource.Id.etxtUsername).Text;

                    string resultStr = await httpClient.GetStringAsync(_myApplication.ResendEmailVerificationUrl + Uri.EscapeDataString(email));
                    var serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<string>>(resultStr);

                    if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
                    {
                        DialogHelper.Alert(this, "Attention", Resources.GetString(Resource.String.email_verification_resent), false, res => { });
                    }
                    else
                    {
                        RunOnUiThread(() =>
                        {
                            DialogHelper.Alert(this, "Attention", serviceResult.ServiceResultMessage, false, res => { });
                        });
                    }

                    RunOnUiThread(() => _progressDialog.Dismiss());
                }
            }
            catch (Exception ex)
            {
                RunOnUiThread(() =>
                    {
                        DialogHelper.Alert(this, "Erreur", ex.Message, false, res => { });
                    });
            }
            finally
            {
                RunOnUiThread(() => _progressDialog.Dismiss());
            }
        }

        /// <summary>
        /// Must run after UniqueId is set: the settings URL is the configured prefix followed
        /// directly by that id, without escaping.
        /// </summary>
        void GetSettings()
        {
            _progressDialog.SetMessage(Resources.GetString(Resource.String.loading));
            _progressDialog.Show();

            var client = new WebClient();
            client.DownloadStringCompleted += client_GetSettingsStringCompleted;

            string url = _myApplication.GetSettingsUrl + _myApplication.UniqueId;
            client.DownloadStringAsync(new Uri(url));
        }

        /// <summary>
        /// Copies the downloaded settings into the application on success; on a transport error or
        /// a non-success result the alert's callback closes this activity instead of opening the
        /// home page.
        /// </summary>
        void client_GetSettingsStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            RunOnUiThread(() => _progressDialog.Dismiss());

            if (e.Error != null)
            {
                RunOnUiThread(() =>
                    {
                        DialogHelper.Alert(this, "Erreur", e.Error.Message, false, res => Finish());
                    });

                return;
            }

            var result = e.Result;
            var serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<Setting>>(result);

            if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
            {
                // A province of 0 means none chosen, so the application's first-start default is
                // used; e.g. 0 becomes DefaultProvinceFirstStart while 7 stays 7.
                _myApplication.Settings.DefaultProvince = serviceResult.ServiceResultData.DefaultProvince == 0 ? _myApplication.DefaultProvinceFirstStart : serviceResult.ServiceResultData.DefaultProvince;

                // Set geolocation selected provinces
                foreach (Province item in serviceResult.ServiceResultData.UserProvinceNotifications)
                {
                    // Each province id sent back must already exist in the application's province
                    // list; the matching local entry is marked selected, and entries not listed
                    // keep their current flag.
                    _myApplication.Settings.UserProvinceNotifications.FirstOrDefault(x => x.ProvinceId == item.ProvinceId).IsSelected = true;
                }

                _myApplication.Settings.NotificationSound = serviceResult.ServiceResultData.NotificationSound;
                _myApplication.Settings.Username = serviceResult.ServiceResultData.Username;
                _myApplication.Username = serviceResult.ServiceResultData.Username;
                _myApplication.Settings.IsFacebookUser = serviceResult.ServiceResultData.IsFacebookUser;

                // Only the username is persisted here; the other settings stay in the application
                // object.
                _myApplication.SetPreference("Username", _myApplication.Username);

				// Finishing before starting the home page takes the login screen off the back
				// stack, and ClearTop removes activities above an existing home page in its task.
				Finish();

                var intent = new Intent(this, typeof(HomePageActivity));
                intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                StartActivity(intent);
            }
            else
            {
                RunOnUiThread(() =>
                {
                    DialogHelper.Alert(this, "Attention", serviceResult.ServiceResultMessage, false, res => Finish());
                });
            }
        }
    }
}
