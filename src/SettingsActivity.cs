/*
 * Presents and saves the user's province notification settings: a spinner for the default
 * province, one checkbox row per province and a toggle for notification sound. The settings'
 * province list is copied into _provinces, and the checkbox clicks change only those copies.
 * SaveSettings serializes the current choices to JSON and uploads them asynchronously to
 * SaveSettingsUrl. client_UploadStringCompleted writes the copies back into the application
 * settings only when the server reports success and the user dismisses the restart alert. Any
 * other outcome shows an error and leaves the stored settings unchanged.
 */
using System;
using System.Net;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using InfosRadarsAndroid.Models;
using InfosRadarsAndroid.Helpers;
using Newtonsoft.Json;
using Android.Media;
using Android.Content.PM;

namespace InfosRadarsAndroid
{
	[Activity(Label = "Infos Radars", Theme = "@style/Theme.Common", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsActivity : BaseActivity
	{
        List<Province> _provinces = new List<Province>();
        LinearLayout listView;
        Spinner _defaultProvince;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

            SetContentView(Resource.Layout.Settings);

            var list = _myApplication.Settings.UserProvinceNotifications.Select(x => x.Title).ToList(); 
            var listSpinnerAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, list);
            listSpinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            _defaultProvince = FindViewById<Spinner>(Resource.Id.default_province_spinner);
            _defaultProvince.Adapter = listSpinnerAdapter;
            // The stored ID is turned into a spinner position by subtracting one, so it is read as
            // a one-based position in UserProvinceNotifications; for example, DefaultProvince 3
            // selects index 2, the third title.
            _defaultProvince.SetSelection(_myApplication.Settings.DefaultProvince - 1, false);

            // Working copies keep unsaved checkbox changes out of the application settings until
            // the server accepts them.
            foreach (var province in _myApplication.Settings.UserProvinceNotifications)
            {
                _provinces.Add(new Province { ProvinceId = province.ProvinceId, 
                                              Title = province.Title, 
                                              IsSelected = province.IsSelected });
            }

            listView = FindViewById<LinearLayout>(Resource.Id.list);

            foreach (var item in _provinces)
            {
                // Rows are inflated straight into a LinearLayout, one per province, so every row
                // and its handler stay alive for the activity's lifetime.
                var view = LayoutInflater.Inflate(Resource.Layout.SettingsListItem, null);
                var title = view.FindViewById<TextView>(Resource.Id.province_title);
                title.Text = item.Title;
                var province_checkbox = view.FindViewById<CheckBox>(Resource.Id.province_checkbox);
                province_checkbox.Checked = item.IsSelected;

                // The lambda captures this row's item and checkbox, so a click updates only that
                // province's copy.
                province_checkbox.Click += (object sender, EventArgs e) =>
                {
                    item.IsSelected = province_checkbox.Checked;
                };
                listView.AddView(view);
            }

            FrameLayout saveLayout = FindViewById<FrameLayout>(Resource.Id.save_button_layout);
            saveLayout.Click += delegate
            {
                SaveSettings();
            };


            FrameLayout cancelLayout = FindViewById<FrameLayout>(Resource.Id.cancel_button_layout);
            cancelLayout.Click += delegate
            {
                Finish();
            };

            var notificationSoundToggleButton = FindViewById<ToggleButton>(Resource.Id.notification_toggle);
            // The toggle is not tracked by a handler; its Checked state is read again when saving
            // and when applying the result.
            notificationSoundToggleButton.Checked = _myApplication.Settings.NotificationSound;
        }

        void SaveSettings()
        {
            _progressDialog.SetMessage(Resources.GetString(Resource.String.saving_settings_wait));
            _progressDialog.Show();

            var notificationSoundToggleButton = FindViewById<ToggleButton>(Resource.Id.notification_toggle);
            var notification_sound = notificationSoundToggleButton.Checked;

            // The default province is found by matching the spinner's selected title against the
            // copied titles. Only ticked provinces are sent, each as an object holding just its
            // ProvinceId.
            var settingsModel = new
            {
                UniqueDeviceId = _myApplication.UniqueId,
                NotificationSound = notification_sound,
                DefaultProvince = _provinces.FirstOrDefault(x => x.Title == (string)_defaultProvince.SelectedItem).ProvinceId,
                UserProvinceNotifications = _provinces.Where(x => x.IsSelected).Select(x => new { ProvinceId = x.ProvinceId })
            };

            var jsonModel = JsonConvert.SerializeObject(settingsModel);

            var client = new WebClient();
            client.UploadStringCompleted += client_UploadStringCompleted;
            // The upload runs in the background and does not block the caller; the result arrives
            // in client_UploadStringCompleted, while the progress dialog stays up until then.
            client.UploadStringAsync(new Uri(_myApplication.SaveSettingsUrl), jsonModel);
        }

        void client_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            // The dialog is dismissed first so that it closes on every outcome, error or not.
            _progressDialog.Dismiss();
            if (e.Error != null)
            {
                RunOnUiThread(() =>
                {
                    DialogHelper.Alert(this, "Erreur", e.Error.Message, false, (res) => { });
                });
                return;
            }

            string stringResult = e.Result;
            // The reply is read as a service result; only its result type and message are used
            // below.
            var serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<object>>(stringResult);
            // Success is the only result that stores the choices; any other value
            // shows the server message and closes without saving.
            if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
            {
                RunOnUiThread(() =>
                {
                    DialogHelper.Alert(this, "Attention", Resources.GetString(Resource.String.system_restart), false, (res) =>
                    {
                        // These writes run in the alert's callback, so nothing is stored until the
                        // user dismisses the restart notice. Each copy is matched back to its
                        // stored entry by ProvinceId.
                        _myApplication.Settings.DefaultProvince = _provinces.FirstOrDefault(x => x.Title == (string)_defaultProvince.SelectedItem).ProvinceId;
                        foreach (var item in _provinces)
                        {
                            _myApplication.Settings.UserProvinceNotifications.FirstOrDefault(x => x.ProvinceId == item.ProvinceId).IsSelected =  item.IsSelected;
                        }

                        var notificationSoundToggleButton = FindViewById<ToggleButton>(Resource.Id.notification_toggle);
                        _myApplication.Settings.NotificationSound = notificationSoundToggleButton.Checked;

                        // The activity closes only after the settings are applied, so returning to
                        // it rebuilds the screen from the saved values.
                        this.Finish();
                    });
                });
            }
            else
            {
                RunOnUiThread(() =>
                {
                    DialogHelper.Alert(this, "Erreur", serviceResult.ServiceResultMessage, false, (res) =>
                    {
                        // On a refused save the screen closes without storing anything, and the
                        // server's message is the only feedback.
                        this.Finish();
                    });
                });
            }
        }

        public static string PREFS_NAME = "MyPrefsFile";
    }
}
