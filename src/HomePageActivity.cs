/*
 * Builds the app's home screen: a list of incident posts, an ad banner, a side drawer of links, a
 * stats panel, a province filter dialog and a popup for reporting a new incident. Loading works as
 * a fan-out. OnCreate starts five asynchronous requests and RefreshPage starts two, and each
 * completion handler adds one to _servicesFeedCounter. CheckServicesFeedCounter acts only when
 * that counter reaches _servicesFeedTotalCounter; it then merges FeedFromMelvador into
 * FeedFromFacebook by message text, keeps the NbrPost newest items as FeedMerged and binds them to
 * the list. Shared state lives on _myApplication, such as SelectedIncident for a tapped row and
 * NewIncidentCategory for a report, and background results reach views through RunOnUiThread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Support.V4.Widget;
using Facebook;
using Android.Util;
using Com.Google.Ads;
using Newtonsoft.Json;
using InfosRadarsAndroid.Models;
using InfosRadarsAndroid.Helpers;
using UrlImageViewHelper;

namespace InfosRadarsAndroid
{
    /// <summary>
    /// The screen is locked to portrait. _myApplication and _progressDialog are used throughout but
    /// are not declared here, so they come from BaseActivity.
    /// </summary>
    [Activity(Label = "Infos Radars", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/Theme.Common")]
    public class HomePageActivity : BaseActivity
    {
        /// <summary>
        /// Used as a prefix: GetFeedFromMelvador adds "{NbrPost}/{province ids}" to it.
        /// </summary>
        private string _getPostsFromMelvadorUrl = "http://feed-service.example/facebookService/getPostsWithFilters/";
        /// <summary>
        /// Requested exactly as written, with nothing appended, by GetCategoryKeywords. A
        /// successful result is stored in _myApplication.CategoryKeywords.
        /// </summary>
        private string _getCategoryKeywordsUrl = "http://feed-service.example/infosRadarsService/getCategoryKeywords";

        /// <summary>
        /// Shows the merged incidents. Each finished load round gives it a new adapter, and a row's
        /// position is an index into FeedMerged.data.
        /// </summary>
        private ListView listView;
        /// <summary>
        /// Counts the requests of the current load round that have finished. Every completion path,
        /// success or error, adds one, so a failed request still lets the round end and the loading
        /// dialog close.
        /// </summary>
        private int _servicesFeedCounter;
        /// <summary>
        /// Sets how many completions the current round waits for: 5 when started from OnCreate and
        /// 2 from RefreshPage. It must equal the number of Get calls started in that round, or
        /// CheckServicesFeedCounter never reaches the merge.
        /// </summary>
        private int _servicesFeedTotalCounter;
        /// <summary>
        /// Starts false, so the first tap on the stats button shows the panel. Each tap after that
        /// flips it.
        /// </summary>
        private bool _isStatsOpened;
        private DrawerLayout mDrawerLayout;

        /// <summary>
        /// Set by OnConfigurationChanged. When OnCreate finds it true, it skips the load round once
        /// and clears the flag.
        /// </summary>
        private bool _orientationChanged;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.HomePage);

            // Records that the user has reached the home screen, both in stored preferences and in
            // memory. The disconnect button sets the stored value back to "true".
            _myApplication.SetPreference("IsFreshInstall", "false");
            _myApplication.IsFreshInstall = false;

            // The settings entry is hidden for users who did not sign in with Facebook.
            if (_myApplication.Settings.IsFacebookUser == false)
            {
                FindViewById<LinearLayout>(Resource.Id.settings_menu_button).Visibility = ViewStates.Gone;
            }

            // A user without a Facebook id falls back to the app's UniqueId, so later uses such as
            // the avatar URL still have an id to work with.
            _myApplication.FacebookUserId = string.IsNullOrEmpty(_myApplication.FacebookUserId) ? _myApplication.UniqueId : _myApplication.FacebookUserId;

            // Sends a push registration request to the Google services package under the sender
            // ProjectId. The PendingIntent identifies this app to the service, and the
            // registration result arrives later by broadcast, not from this call.
            var registerIntent = new Intent("com.google.android.c2dm.intent.REGISTER");
            registerIntent.SetPackage("com.google.android.gsf");
            registerIntent.PutExtra("app", PendingIntent.GetBroadcast(this, 0, new Intent(), 0));
            registerIntent.PutExtra("sender", _myApplication.ProjectId);
            this.StartService(registerIntent);

            listView = FindViewById<ListView>(Resource.Id.home_page_listview);
            listView.FastScrollEnabled = true;
            // Tapping a row goes through listView_ItemClick, which may queue an interstitial and
            // then opens the incident's detail screen.
            listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(listView_ItemClick);

            // The banner is added whether or not the device is online.
            LoadBanner();

            // Without a connection no request is sent, and the list stays empty apart from an
            // alert.
            if (_myApplication.IsInternetConnection())
            {
                if (_orientationChanged == false)
                {
                    // Opens a round of five. Each of the five Get calls below adds exactly one
                    // completion, in whatever order the responses arrive.
                    _servicesFeedCounter = 0;
                    _servicesFeedTotalCounter = 5;
                    _progressDialog.SetMessage("chargement...");
                    _progressDialog.Show();

                    // Reset to an empty list so the merge finds a non-null fbFeed.data even when
                    // no Facebook feed is fetched during this round.
                    _myApplication.FeedFromFacebook = new Feed() { data = new List<Incident>() };

                    // The five requests run at the same time. GetStatsInApp reads FanPage, which
                    // GetFanPage fills, so the fan page likes line appears only if that response
                    // came back first.
                    GetFeedFromMelvador();
                    GetCategoryKeywords();
                    GetFanPage();
                    GetDisclaimer();
                    GetStatsInApp();
                }
                else
                { _orientationChanged = false; }
            }
            else
            {
                DialogHelper.Alert(
                    this,
                    "Erreur",
                    "Problème réseau: veuillez vérifier votre connexion internet.",
                    false, (res) => { });
            }

            // The share button opens the new-incident popup. The close button, the four category
            // buttons and the Back key hide it again.
            FrameLayout share_wrapper = FindViewById<FrameLayout>(Resource.Id.share_button);
            share_wrapper.Click += (sender, e) =>
            {
                LinearLayout new_incident_popup = FindViewById<LinearLayout>(Resource.Id.new_incident_popup);
                new_incident_popup.Visibility = ViewStates.Visible;
            };

            mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);

            FrameLayout settings_wrapper = FindViewById<FrameLayout>(Resource.Id.settings_wrapper);
            // The settings button opens the right-hand drawer that holds the links wired up below.
            settings_wrapper.Click += (sender, e) =>
            {
                mDrawerLayout.OpenDrawer(FindViewById<LinearLayout>(Resource.Id.right_drawer));
            };

            FrameLayout app_share_wrapper = FindViewById<FrameLayout>(Resource.Id.app_share_wrapper);
            // Uses the same ShareApp path as the drawer's share button.
            app_share_wrapper.Click += (sender, e) =>
            {
                ShareApp();
            };

            var btn_instructions = FindViewById<Button>(Resource.Id.btn_instructions);
            // Each drawer link closes the drawer before starting its screen, so the drawer is shut
            // when the user comes back.
            btn_instructions.Click += delegate
            {
                mDrawerLayout.CloseDrawer(FindViewById<LinearLayout>(Resource.Id.right_drawer));
                this.StartActivity(typeof(InstructionsActivity));
            };

            var btn_contact = FindViewById<Button>(Resource.Id.btn_contact);
            btn_contact.Click += delegate
            {
                mDrawerLayout.CloseDrawer(FindViewById<LinearLayout>(Resource.Id.right_drawer));
                this.StartActivity(typeof(ContactsActivity));
            };

            var btn_disclaimer = FindViewById<Button>(Resource.Id.btn_disclaimer);
            btn_disclaimer.Click += delegate
            {
                mDrawerLayout.CloseDrawer(FindViewById<LinearLayout>(Resource.Id.right_drawer));
                this.StartActivity(typeof(DisclaimerActivity));
            };

            var btn_settings = FindViewById<Button>(Resource.Id.btn_settings);
            btn_settings.Click += delegate
            {
                mDrawerLayout.CloseDrawer(FindViewById<LinearLayout>(Resource.Id.right_drawer));
                this.StartActivity(typeof(SettingsActivity));
            };

            var btn_like = FindViewById<Button>(Resource.Id.btn_like);
            btn_like.Click += delegate
            {
                // Opens the page in whichever installed app handles this web address.
                Android.Net.Uri uriUrl = Android.Net.Uri.Parse("http://www.facebook.com/sample.page");
                Intent intent = new Intent(Intent.ActionView, uriUrl);
                this.StartActivity(intent);
            };

            var btn_share = FindViewById<Button>(Resource.Id.btn_share);
            btn_share.Click += delegate
            {
                ShareApp();
            };

            var btn_rate = FindViewById<Button>(Resource.Id.btn_rate);
            btn_rate.Click += delegate
            {
                // Opens the app's store listing. If no store app can handle the market link, the
                // exception is caught and the tap does nothing.
                try
                {
                    Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=be.zenvitra.InfosRadars"));
                    this.StartActivity(intent);
                }
                catch (ActivityNotFoundException)
                { }
            };

            var btn_send_suggestion = FindViewById<Button>(Resource.Id.btn_send_suggestion);
            btn_send_suggestion.Click += delegate
            {
                try
                {
                    // The message/rfc822 type limits the chooser to email apps. Without such an
                    // app, the exception is caught and nothing happens.
                    Intent intent = new Intent(Intent.ActionSend);
                    intent.SetType("message/rfc822");
                    intent.PutExtra(Intent.ExtraEmail, new String[] { "contact@mail.example" });
                    intent.PutExtra(Intent.ExtraSubject, Resources.GetString(Resource.String.suggestion_email_subject));
                    intent.PutExtra(Intent.ExtraText, Resources.GetString(Resource.String.suggestion_email_body));
                    this.StartActivity(Intent.CreateChooser(intent, this.Resources.GetString(Resource.String.send_email_title)));
                }
                catch (ActivityNotFoundException)
                { }
            };

            var btn_disconnect = FindViewById<Button>(Resource.Id.btn_disconnect);
            btn_disconnect.Click += delegate
            {
                mDrawerLayout.CloseDrawer(FindViewById<LinearLayout>(Resource.Id.right_drawer));
                // The stored credentials are cleared and the app marked as a fresh install, the
                // user's Facebook id and settings are forgotten, then the preferences are reloaded
                // so the in-memory state matches a fresh start before the login screen opens.
                _myApplication.SetPreference("UniqueId", null);
                _myApplication.SetPreference("AccessToken", null);
                _myApplication.SetPreference("IsFreshInstall", "true");
                _myApplication.FacebookUserId = null;
                _myApplication.Settings = new Setting { DefaultProvince = _myApplication.DefaultProvinceFirstStart, UserProvinceNotifications = _myApplication.LoadProvince() };
                _myApplication.LoadPreferences();

                // ClearTop removes any activities above an existing login screen in the task, and
                // this screen then finishes itself.
                Intent loginIntent = new Intent(this, typeof(LoginActivity));
                loginIntent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                this.StartActivity(loginIntent);

                // OnKeyDown sets ForceToKillApp to true for the Back key. This path sets it to
                // false before Finish.
                _myApplication.ForceToKillApp = false;
                Finish();
            };

            var close_new_incident_popup = FindViewById<Button>(Resource.Id.close_new_incident_popup);
            // Invisible keeps the popup's space in the layout. OnBackPressed tests this same
            // visibility to decide whether Back closes the popup or leaves the screen.
            close_new_incident_popup.Click += (sender, e) =>
            {
                LinearLayout new_incident_popup = FindViewById<LinearLayout>(Resource.Id.new_incident_popup);
                new_incident_popup.Visibility = ViewStates.Invisible;
            };

            var btn_new_incident_police = FindViewById<Button>(Resource.Id.btn_new_incident_police);
            // Each category button stores a pre-filled text and a category number on
            // _myApplication (1 police, 2 speed, 3 radar, 4 accident), hides the popup and opens
            // NewIncidentActivity.
            btn_new_incident_police.Click += (sender, e) =>
            {
                LinearLayout new_incident_popup = FindViewById<LinearLayout>(Resource.Id.new_incident_popup);
                _myApplication.NewIncidentPreText = Resources.GetString(Resource.String.new_incident_police_pre_txt);
                _myApplication.NewIncidentCategory = 1;
                new_incident_popup.Visibility = ViewStates.Invisible;
                this.StartActivity(typeof(NewIncidentActivity));
            };

            var btn_new_incident_speed = FindViewById<Button>(Resource.Id.btn_new_incident_speed);
            btn_new_incident_speed.Click += (sender, e) =>
            {
                _myApplication.NewIncidentPreText = Resources.GetString(Resource.String.new_incident_speed_pre_txt);
                LinearLayout new_incident_popup = FindViewById<LinearLayout>(Resource.Id.new_incident_popup);
                _myApplication.NewIncidentCategory = 2;
                new_incident_popup.Visibility = ViewStates.Invisible;
                this.StartActivity(typeof(NewIncidentActivity));
            };

            var btn_new_incident_radar = FindViewById<Button>(Resource.Id.btn_new_incident_radar);
            btn_new_incident_radar.Click += (sender, e) =>
            {
                _myApplication.NewIncidentPreText = Resources.GetString(Resource.String.new_incident_radar_pre_txt);
                LinearLayout new_incident_popup = FindViewById<LinearLayout>(Resource.Id.new_incident_popup);
                _myApplication.NewIncidentCategory = 3;
                new_incident_popup.Visibility = ViewStates.Invisible;
                this.StartActivity(typeof(NewIncidentActivity));
            };

            var btn_new_incident_accident = FindViewById<Button>(Resource.Id.btn_new_incident_accident);
            btn_new_incident_accident.Click += (sender, e) =>
            {
                _myApplication.NewIncidentPreText = Resources.GetString(Resource.String.new_incident_accident_pre_txt);
                LinearLayout new_incident_popup = FindViewById<LinearLayout>(Resource.Id.new_incident_popup);
                _myApplication.NewIncidentCategory = 4;
                new_incident_popup.Visibility = ViewStates.Invisible;
                this.StartActivity(typeof(NewIncidentActivity));
            };

            ImageView avatar = FindViewById<ImageView>(Resource.Id.avatar);
            // Loads the square Graph API profile picture for FacebookUserId using the stored
            // access token, showing default_avatar until the image arrives.
            avatar.SetUrlDrawable(string.Format("https://graph.facebook.com/{0}/picture?type={1}&access_token={2}", _myApplication.FacebookUserId, "square", _myApplication.AccessToken), Resource.Drawable.default_avatar);

            FindViewById<TextView>(Resource.Id.username).Text = _myApplication.Username;

            FrameLayout refresh_button = FindViewById<FrameLayout>(Resource.Id.refresh_button);
            // A manual refresh starts a round only when a connection exists. Otherwise it only
            // shows the network alert.
            refresh_button.Click += (sender, e) =>
            {
                if (_myApplication.IsInternetConnection())
                {
                    RefreshPage();
                }
                else
                {
                    DialogHelper.Alert(
                        this,
                        "Erreur",
                        "Problème réseau: veuillez vérifier votre connexion internet.",
                        false, (res) => { });
                }
            };

            FrameLayout stats_wrapper = FindViewById<FrameLayout>(Resource.Id.stats_wrapper);
            // Switches the stats panel between Gone and Visible. Gone frees its layout space
            // instead of leaving a blank area.
            stats_wrapper.Click += (sender, e) =>
            {
                var stats_panel = FindViewById<LinearLayout>(Resource.Id.stats_panel);
                if (_isStatsOpened)
                {
                    stats_panel.Visibility = ViewStates.Gone;
                }
                else
                {
                    stats_panel.Visibility = ViewStates.Visible;
                }

                _isStatsOpened = !_isStatsOpened;
            };

            FrameLayout filter_button = FindViewById<FrameLayout>(Resource.Id.filter_button);
            filter_button.Click += (sender, e) =>
            {
                // Changes made in the filter dialog only reload the list when the user confirms
                // with OK.
                LoadFilterPopup();
            };

            // NeedInterstitialAdGoogle is raised by listView_ItemClick and consumed here, once,
            // the next time this screen is created. If the ad is not ready yet, AdGoogle_ReceiveAd
            // shows it when it arrives.
            if (_myApplication.NeedInterstitialAdGoogle)
            {
                _myApplication.NeedInterstitialAdGoogle = false;

                if (_myApplication.AdGoogle.IsReady)
                { GoInterstitialAd(); }
                else
                { _myApplication.AdGoogle.ReceiveAd += AdGoogle_ReceiveAd; }
            }

            _myApplication.SendStats();
        }

        /// <summary>
        /// Builds a banner AdView as wide as its parent, with the banner's dp height converted to
        /// pixels. For example, a 50 dp height at density 1.5 gives 75 px. The container is emptied
        /// first so repeated calls never stack banners.
        /// </summary>
        private void LoadBanner()
        {
            Com.Google.Ads.AdView adView = new Com.Google.Ads.AdView(this, AdSize.Banner, _myApplication.AdMobIdBanner);
            float density = this.Resources.DisplayMetrics.Density;
            int height = (int)Math.Round(AdSize.Banner.Height * density);
            var bannerParams = new AbsListView.LayoutParams(AbsListView.LayoutParams.FillParent, height);
            adView.LayoutParameters = bannerParams;
            adView.LoadAd(new AdRequest());

            FrameLayout container = FindViewById<FrameLayout>(Resource.Id.banner_container);
            container.RemoveAllViews();
            container.AddView(adView);
        }

        /// <summary>
        /// Unsubscribes before showing the ad, so one subscription leads to exactly one
        /// interstitial.
        /// </summary>
        private void AdGoogle_ReceiveAd(object sender, ReceiveAdEventArgs e)
        {
            ((InterstitialAd)sender).ReceiveAd -= AdGoogle_ReceiveAd;
            GoInterstitialAd();
        }

        private void GoInterstitialAd()
        {
            // Raising the counter here moves it off the multiple of InterstitialModulo that
            // triggered the ad. The following taps then count up again from there.
            _myApplication.IncreaseInterstitialCounter();
            Intent interstitialIntent = new Intent(this, typeof(InterstitialAdActivity));
            // The interstitial opens over this screen, which it returns to when closed.
            interstitialIntent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
            this.StartActivity(interstitialIntent);
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Only the Back key changes ForceToKillApp. Every key, Back included, still goes
            // through the base handling.
            if (keyCode == Keycode.Back)
            {
                _myApplication.ForceToKillApp = true;
            }
            return base.OnKeyDown(keyCode, e);
        }

        private void LoadFilterPopup()
        {
            // Builds a scrollable dialog with an "all" row followed by one checkbox row per
            // ProvinceFilters entry, each row in its province's colour. A click changes
            // Province.IsSelected immediately and raises NeedToRefreshHome, and OkFilterClicked
            // then saves the selection and reloads.
            ScrollView scrollview = new ScrollView(this);
            LinearLayout layout = new LinearLayout(this);
            layout.Orientation = Orientation.Vertical;
            scrollview.AddView(layout);

            int p = DpToPixels(10);
            scrollview.SetPadding(p, p, p, p);

            TextView provinceTitleTV = new TextView(this);
            provinceTitleTV.Text = Resources.GetString(Resource.String.filter_title);
            provinceTitleTV.SetTextColor(Resources.GetColor(Resource.Color.main_color));
            layout.AddView(provinceTitleTV);

            var checkboxes = new List<CheckBox>();
            var viewAll = LayoutInflater.Inflate(Resource.Layout.RowLy, null);
            viewAll.FindViewById<TextView>(Resource.Id.ProvinceText).Text = Resources.GetString(Resource.String.province_all);
            viewAll.FindViewById<TextView>(Resource.Id.ProvinceText).SetTextColor(Android.Graphics.Color.Gray);
            CheckBox all_checkbox = viewAll.FindViewById<CheckBox>(Resource.Id.ProvinceCheckBox);
            // The "all" box always opens unchecked, whatever the current selection is.
            all_checkbox.Checked = false;
            all_checkbox.Click += (object sender, EventArgs e) =>
            {
                foreach (CheckBox cb in checkboxes)
                { cb.Checked = all_checkbox.Checked; }
                foreach (Province province in _myApplication.ProvinceFilters)
                { province.IsSelected = all_checkbox.Checked; }
                _myApplication.NeedToRefreshHome = true;
            };
            layout.AddView(viewAll);

            // Each row is added to checkboxes so the "all" handler can reach it. The list is
            // complete before the dialog shows, so no click can run earlier.
            foreach (var item in _myApplication.ProvinceFilters)
            {
                var viewProvince = LayoutInflater.Inflate(Resource.Layout.RowLy, null);
                var text = viewProvince.FindViewById<TextView>(Resource.Id.ProvinceText);
                text.Text = item.Title;
                text.SetTextColor(item.Color);
                var province_checkbox = viewProvince.FindViewById<CheckBox>(Resource.Id.ProvinceCheckBox);
                province_checkbox.Checked = item.IsSelected;
                province_checkbox.Click += (object sender, EventArgs e) =>
                {
                    // The box's state after the click is written straight to the province object,
                    // so the selection changes even before OK is pressed.
                    item.IsSelected = province_checkbox.Checked;
                    _myApplication.NeedToRefreshHome = true;
                };
                layout.AddView(viewProvince);

                checkboxes.Add(province_checkbox);
            }

            var ad = new AlertDialog.Builder(this);
            ad.SetTitle(Resource.String.infos_rubric);
            ad.SetView(scrollview);
            ad.SetPositiveButton("OK", OkFilterClicked);
            ad.Create().Show();
        }

        /// <summary>
        /// Persists the selected ids and starts a refresh round only when some box was clicked.
        /// Otherwise OK just closes the dialog.
        /// </summary>
        private void OkFilterClicked(object sender, DialogClickEventArgs args)
        {
            var dialog = (AlertDialog)sender;

            dialog.Dismiss();

            if (_myApplication.NeedToRefreshHome)
            {
                _myApplication.NeedToRefreshHome = false;
                // The stored value is the comma-separated id list from ProvinceIdsToString, for
                // example "3,7,9".
                _myApplication.SetPreference("ProvinceFilters", ProvinceIdsToString());
                RefreshPage();
            }
        }

        /// <summary>
        /// For selected ids 3, 7 and 9, the loop builds "3,7,9," and the last comma is cut to give
        /// "3,7,9". With nothing selected the result stays empty, and the guard skips the
        /// Substring.
        /// </summary>
        private string ProvinceIdsToString()
        {
            string result = string.Empty;
            var provincesSelected = _myApplication.ProvinceFilters.Where(x => x.IsSelected);
            foreach (var province in provincesSelected)
            { result += province.ProvinceId.ToString() + ","; }
            if (string.IsNullOrEmpty(result) == false)
            { result = result.Substring(0, result.Length - 1); }

            return result;
        }

        /// <summary>
        /// Back first closes the new-incident popup if it is showing. Only a press while the popup
        /// is hidden leaves the screen.
        /// </summary>
        public override void OnBackPressed()
        {
            LinearLayout new_incident_popup = FindViewById<LinearLayout>(Resource.Id.new_incident_popup);
            if (new_incident_popup.Visibility == ViewStates.Visible)
            {
                new_incident_popup.Visibility = ViewStates.Invisible;
            }
            else
            {
                base.OnBackPressed();
            }
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // OnCreate reads this flag to decide whether to skip one load round.
            _orientationChanged = true;
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// When the screen comes back, the selected incident is cleared, and a refresh round starts
        /// if NeedToRefreshHome was raised while the screen was away.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            _myApplication.SelectedIncident = null;
            if (_myApplication.NeedToRefreshHome)
            {
                _myApplication.NeedToRefreshHome = false;
                RefreshPage();
            }
        }

        /// <summary>
        /// A smaller round of two completions: the Melvador feed and the stats. Category keywords,
        /// fan page and disclaimer keep their earlier values. FeedFromFacebook is reset to empty,
        /// so the merge works only on data fetched in this round.
        /// </summary>
        private void RefreshPage()
        {
            _servicesFeedCounter = 0;
            _servicesFeedTotalCounter = 2;
            _progressDialog.SetMessage("chargement...");
            _progressDialog.Show();

            _myApplication.FeedFromFacebook = new Feed() { data = new List<Incident>() };

            GetFeedFromMelvador();
            GetStatsInApp();
        }

        /// <summary>
        /// When InterstitialCounter is a multiple of InterstitialModulo, an ad request is loaded
        /// and the flag raised; otherwise the counter goes up by one. With a modulo of 3, counts 1
        /// and 2 step on to 3, and at 3 the ad path runs, with the counter moving only when
        /// GoInterstitialAd shows the ad.
        /// </summary>
        private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (_myApplication.InterstitialCounter % _myApplication.InterstitialModulo == 0)
            {
                _myApplication.NeedInterstitialAdGoogle = true;
                _myApplication.LoadInterstitialRequest(this);
            }
            else
            { _myApplication.IncreaseInterstitialCounter(); }

            // e.Position indexes FeedMerged.data, the same list handed to the adapter, so the
            // tapped row and the chosen incident match.
            _myApplication.SelectedIncident = _myApplication.FeedMerged.data.ElementAt(e.Position);
            this.StartActivity(typeof(IncidentActivity));
        }

        /// <summary>
        /// The drawer is closed first in every case. Users without Facebook get the system share
        /// sheet, and Facebook users must confirm before anything is posted to their wall.
        /// </summary>
        private void ShareApp()
        {
            FindViewById<DrawerLayout>(Resource.Id.drawer_layout).CloseDrawer(FindViewById<LinearLayout>(Resource.Id.right_drawer));
            if (_myApplication.Settings.IsFacebookUser == false)
            {
                ShareAppIntent();
                return;
            }

            DialogHelper.Alert(
                this,
                "Partage de l'application",
                "L'application va maintenant être partagée sur votre wall facebook. Merci de faire vivre la communauté.",
                true, (res) =>
                {
                    if (res == Result.Ok)
                    {
                        ShareAppFacebook();
                    }
                });
        }

        /// <summary>
        /// Posts a description and the page link to the user's own wall through the Graph API
        /// "me/feed" edge, using the stored token. ContinueWith runs its body on a task scheduler
        /// thread rather than the UI thread, so the alerts go through RunOnUiThread.
        /// </summary>
        private void ShareAppFacebook()
        {
            _progressDialog.SetMessage("chargement...");
            _progressDialog.Show();

            _myApplication.fb = new FacebookClient(_myApplication.AccessToken);

            var parameters = new Dictionary<string, object>();
            parameters["description"] = "Infos Radars est une page facebook mais également une appication mobile. Elle offre à ses membres et aux utilisateurs de l'application une vue d'ensemble des radars et contrôles de police sur le territoire belge. Nous vous invitons à joindre sa communauté et à télécharger l'application sous le nom Infos Radars dans les différentes market place. Bonne route et soyez prudent.";
            parameters["link"] = "http://www.facebook.com/sample.page";

            _myApplication.fb.PostTaskAsync("me/feed", parameters).ContinueWith(t =>
            {
                _progressDialog.Dismiss();

                if (!t.IsFaulted)
                {
                    if (t.Exception != null)
                    { RunOnUiThread(() => { DialogHelper.Alert(this, "Erreur", t.Exception.Message, false, (res) => { }); }); }
                    else
                    {
                        RunOnUiThread(() => { DialogHelper.Alert(this, "Succès", "L'application est maintenant partagée sur votre wall. Merci !", false, (res) => { }); });
                    }
                }
                else { RunOnUiThread(() => { DialogHelper.Alert(this, "Erreur", t.Exception.Message, false, (res) => { }); }); }
            });
        }

        private void ShareAppIntent()
        {
            // Offers a plain-text message to any app that accepts a send intent, through a chooser
            // with a localized title.
            Intent emailIntent = new Intent(Intent.ActionSend);
            emailIntent.SetType("text/plain");
            emailIntent.PutExtra(Intent.ExtraSubject, "Application Infos Radars");
            emailIntent.PutExtra(Intent.ExtraText, "Infos Radars est une page facebook mais également une application mobile. Elle offre à ses membres et aux utilisateurs de l'application une vue d'ensemble des radars et contrôles de police sur le territoire belge. Nous vous invitons à joindre sa communauté et à télécharger l'application sous le nom Infos Radars. Bonne route et soyez prudent. http://www.facebook.com/sample.page");
            this.StartActivity(Intent.CreateChooser(emailIntent, Resources.GetString(Resource.String.choose_an_email_client)));
        }

        /// <summary>
        /// Loads the fan page's posts, with likes, comments and other listed fields, into
        /// FeedFromFacebook. For users without Facebook it stores an empty feed instead. Both paths
        /// count one completion.
        /// </summary>
        private void GetFeed()
        {
            if (_myApplication.Settings.IsFacebookUser == false)
            {
                _myApplication.FeedFromFacebook = new Feed() { data = new List<Incident>() };
                _servicesFeedCounter++;
                CheckServicesFeedCounter();
                return;
            }

            _myApplication.fb = new FacebookClient(_myApplication.AccessToken);
            _myApplication.fb.GetTaskAsync(_myApplication.FanPageId + "/feed?fields=likes,id,from,message,application,created_time,comments").ContinueWith(t =>
            {
                if (!t.IsFaulted)
                {
                    if (t.Exception != null)
                    { RunOnUiThread(() => { DialogHelper.Alert(this, "Erreur", t.Exception.Message, false, (res) => { }); }); }
                    else
                    {
                        var result = t.Result.ToString();
                        _myApplication.FeedFromFacebook = JsonConvert.DeserializeObject<Feed>(result);
                    }
                }
                else
                {
                    _progressDialog.Dismiss();
                    RunOnUiThread(() => { DialogHelper.Alert(this, "Erreur", t.Exception.Message, false, (res) => { }); });
                }

                // The counter update and check are posted to the UI thread, so they run there in
                // turn with the web client handlers.
                RunOnUiThread(() => { _servicesFeedCounter++; CheckServicesFeedCounter(); });
            });
        }

        /// <summary>
        /// For each post not flagged IsFromMelvador, starts a separate comments request with
        /// summary=true. A reply with a summary replaces the post's comments, sets count to
        /// total_count and redraws the visible rows on the UI thread.
        /// </summary>
        private void UpdateCommentsCount()
        {
            foreach (Incident incident in _myApplication.FeedFromFacebook.data.Where(x => x.IsFromMelvador == false))
            {
                FacebookClient fb = new FacebookClient(_myApplication.AccessToken);
                fb.GetTaskAsync(incident.id + "/comments?summary=true&access_token=" + _myApplication.AccessToken).ContinueWith(t2 =>
                {
                    if (!t2.IsFaulted && t2.Exception == null)
                    {
                        var result = t2.Result.ToString();
                        Comments comments = JsonConvert.DeserializeObject<Comments>(result);
                        if (comments != null && comments.summary != null)
                        {
                            RunOnUiThread(() =>
                            {
                                incident.comments = comments;
                                incident.comments.count = comments.summary.total_count;
                                listView.InvalidateViews();
                            });
                        }
                        else
                        { RunOnUiThread(() => { incident.comments.count = 99; }); }
                    }
                });
            }
        }

        /// <summary>
        /// With NbrPost 20 and selected ids "3,7", the request goes to the prefix plus "20/3,7".
        /// With no province selected, the path ends in "20/0".
        /// </summary>
        private void GetFeedFromMelvador()
        {
            WebClient wc = new WebClient();
            wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(GetFeedFromMelvador_DownloadStringCompleted);
            var url = ProvinceIdsToString();
            if (url == string.Empty) { url = "0"; }
            wc.DownloadStringAsync(new Uri(_getPostsFromMelvadorUrl + _myApplication.NbrPost + "/" + url));
        }

        /// <summary>
        /// Each returned item is flagged IsFromMelvador, which the merge and the comment updates
        /// rely on. On an error, a non-success result or missing data, FeedFromMelvador keeps
        /// whatever value it had before.
        /// </summary>
        void GetFeedFromMelvador_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            ((WebClient)sender).DownloadStringCompleted -= new DownloadStringCompletedEventHandler(GetFeedFromMelvador_DownloadStringCompleted);
            // A network error only shows an alert. The counter still moves on below.
            if (e.Error != null)
            { RunOnUiThread(() => { DialogHelper.Alert(this, "Erreur", e.Error.Message, false, (res) => { }); }); }
            else
            {
                var json = e.Result;
                MelvadorServiceResult<Feed> serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<Feed>>(json);
                // Any result other than Success shows the server's message.
                if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
                {
                    if (serviceResult.ServiceResultData != null && serviceResult.ServiceResultData.data != null)
                    {
                        _myApplication.FeedFromMelvador = serviceResult.ServiceResultData;
                        foreach (var item in _myApplication.FeedFromMelvador.data)
                        { item.IsFromMelvador = true; }
                    }
                }
                else
                { RunOnUiThread(() => { DialogHelper.Alert(this, "Erreur", serviceResult.ServiceResultMessage, false, (res) => { }); }); }
            }

            // Counted whether or not the request succeeded, so the round can always finish.
            _servicesFeedCounter++;
            CheckServicesFeedCounter();
        }

        private void GetCategoryKeywords()
        {
            // Fetches the category keyword list once per OnCreate round. RefreshPage does not
            // fetch it again.
            WebClient wc = new WebClient();
            wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(GetCategoryKeywords_DownloadStringCompleted);
            wc.DownloadStringAsync(new Uri(_getCategoryKeywordsUrl));
        }

        /// <summary>
        /// A network error shows an alert. A non-success result or empty data is ignored silently,
        /// and CategoryKeywords keeps its old value.
        /// </summary>
        void GetCategoryKeywords_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            ((WebClient)sender).DownloadStringCompleted -= new DownloadStringCompletedEventHandler(GetCategoryKeywords_DownloadStringCompleted);
            if (e.Error != null)
            { RunOnUiThread(() => { DialogHelper.Alert(this, "Erreur", e.Error.Message, false, (res) => { }); }); }
            else
            {
                var json = e.Result;
                MelvadorServiceResult<CategoryKeywords> serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<CategoryKeywords>>(json);
                if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
                {
                    if (serviceResult.ServiceResultData != null)
                    { _myApplication.CategoryKeywords = serviceResult.ServiceResultData; }
                }
            }

            _servicesFeedCounter++;
            CheckServicesFeedCounter();
        }

        /// <summary>
        /// Called after every completion, but it acts only on the call whose increment makes the
        /// counter equal the round total.
        /// </summary>
        private void CheckServicesFeedCounter()
        {
            if (_servicesFeedCounter == _servicesFeedTotalCounter)
            {
                var fbFeed = _myApplication.FeedFromFacebook;
                if (fbFeed != null && fbFeed.data != null)
                {
                    foreach (var item in fbFeed.data)
                    {
                        // FacebookPostId keeps the Facebook id, because a matching Melvador item
                        // overwrites id further down.
                        item.FacebookPostId = item.id;
                    }
                }

                if (_myApplication.FeedFromMelvador.data != null)
                {
                    foreach (var item in _myApplication.FeedFromMelvador.data)
                    {
                        // Items are matched by exact message text. When several Facebook posts
                        // share a text, the first one receives the merge.
                        Incident feedItemWithSamePost = fbFeed.data.FirstOrDefault(x => x.message == item.message);

                        // Unmatched Melvador items are appended to the Facebook list itself, so
                        // fbFeed.data becomes the merged list.
                        if (feedItemWithSamePost == null)
                        { fbFeed.data.Add(item); }
                        else
                        {
                            // Comments are merged only when the Melvador item has some. If both
                            // sides have comment lists, Melvador comments whose text is not
                            // already present are added, the list is sorted oldest first and count
                            // recomputed. Otherwise the Melvador comments replace the post's own.
                            if (item.comments != null && item.comments.count > 0)
                            {
                                if (feedItemWithSamePost.comments != null && feedItemWithSamePost.comments.data != null && feedItemWithSamePost.comments.data.Count > 0)
                                {
                                    foreach (Comment comment in item.comments.data)
                                    {
                                        if (feedItemWithSamePost.comments.data.Any(x => x.message == comment.message) == false)
                                        {
                                            feedItemWithSamePost.comments.data.Add(comment);
                                        }
                                    }
                                    feedItemWithSamePost.comments.data = feedItemWithSamePost.comments.data.OrderBy(x => x.created_time).ToList();
                                    feedItemWithSamePost.comments.count = feedItemWithSamePost.comments.data.Count;
                                }
                                else
                                { feedItemWithSamePost.comments = item.comments; }
                            }

                            // Likes add up only when both sides carry them. For example, 4 on
                            // Facebook plus 2 from Melvador gives 6.
                            if (feedItemWithSamePost.likes != null && item.likes != null)
                            { feedItemWithSamePost.likes.count = feedItemWithSamePost.likes.count + item.likes.count; }
                            // Category, application, province and id all come from the Melvador
                            // item, while the Facebook id survives in FacebookPostId.
                            feedItemWithSamePost.category = item.category;
                            feedItemWithSamePost.application = item.application;
                            feedItemWithSamePost.ProvinceId = item.ProvinceId;
                            feedItemWithSamePost.id = item.id;
                        }
                    }

                    // Posts with a null or empty message are dropped. They are copied into a list
                    // first, because removing items while the Where query is still enumerating
                    // fbFeed.data would throw.
                    var emptyMessages = fbFeed.data.Where(x => string.IsNullOrEmpty(x.message)).ToList();
                    foreach (var item in emptyMessages)
                    { fbFeed.data.Remove(item); }

                    _myApplication.FeedMerged = new Feed();
                    // Sorts newest first and keeps at most NbrPost items. For example, 25 merged
                    // posts with NbrPost 20 keep the 20 latest. The result is copied into a new
                    // list.
                    _myApplication.FeedMerged.data = new List<Incident>(fbFeed.data.OrderByDescending(x => x.created_time).Take(_myApplication.NbrPost));
                    foreach (var item in _myApplication.FeedMerged.data)
                    { item.message = item.message.Trim().TrimEnd('\n', '\r').Trim(); }
                    RunOnUiThread(() =>
                    {
                        // A fresh adapter over FeedMerged.data replaces the old one each round.
                        // The dialog is closed in the same UI-thread step.
                        listView.Adapter = new Adapters.IncidentsAdapter(this, _myApplication.FeedMerged.data);
                        _progressDialog.Dismiss();
                    });
                }
                else
                {
                    // No partner feed has loaded yet (its first request failed): nothing to merge,
                    // but the loading dialog still closes.
                    RunOnUiThread(() => _progressDialog.Dismiss());
                }
            }
        }

        /// <summary>
        /// Fetches the fan page object from the Graph API into FanPage, whose likes count the stats
        /// panel shows. For users without Facebook it instead resets FeedFromFacebook and counts
        /// itself done at once.
        /// </summary>
        private void GetFanPage()
        {
            if (_myApplication.Settings.IsFacebookUser == false)
            {
                _myApplication.FeedFromFacebook = new Feed() { data = new List<Incident>() };
                _servicesFeedCounter++;
                CheckServicesFeedCounter();
                return;
            }

            _myApplication.fb = new FacebookClient(_myApplication.AccessToken);
            _myApplication.fb.GetTaskAsync(_myApplication.FanPageId).ContinueWith(t =>
            {
                if (!t.IsFaulted)
                {
                    if (t.Exception != null)
                    { RunOnUiThread(() => { DialogHelper.Alert(this, "Erreur", t.Exception.Message, false, (res) => { }); }); }
                    else
                    {
                        var result = t.Result.ToString();
                        _myApplication.FanPage = JsonConvert.DeserializeObject<FanPage>(result);
                    }
                }
                else
                {
                    _progressDialog.Dismiss();
                    RunOnUiThread(() => { DialogHelper.Alert(this, "Erreur", t.Exception.Message, false, (res) => { }); });
                }

                // The counter is shared with the web client handlers, which run on the UI thread.
                RunOnUiThread(() => { _servicesFeedCounter++; CheckServicesFeedCounter(); });
            });
        }

        private void GetDisclaimer()
        {
            WebClient wc = new WebClient();
            wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(GetDisclaimer_DownloadStringCompleted);
            // The service address is GetDisclaimerUrl with AppVersion appended, so the reply can
            // depend on the installed version.
            wc.DownloadStringAsync(new Uri(_myApplication.GetDisclaimerUrl + _myApplication.AppVersion));
        }

        void GetDisclaimer_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            ((WebClient)sender).DownloadStringCompleted -= new DownloadStringCompletedEventHandler(GetDisclaimer_DownloadStringCompleted);
            // As in the other web client handlers, failures only alert, and the counter still
            // advances below.
            if (e.Error != null)
            { RunOnUiThread(() => { DialogHelper.Alert(this, "Erreur", e.Error.Message, false, (res) => { }); }); }
            else
            {
                var json = e.Result;
                MelvadorServiceResult<Disclaimer> serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<Disclaimer>>(json);
                if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
                {
                    if (serviceResult.ServiceResultData != null)
                    {
                        _myApplication.Disclaimer = serviceResult.ServiceResultData;
                        RunOnUiThread(() =>
                        {
                            // The disclaimer band is shown only for a non-empty message. Otherwise
                            // its wrapper keeps the visibility it had.
                            if (string.IsNullOrEmpty(_myApplication.Disclaimer.Message) == false)
                            {
                                TextView disclaimer = FindViewById<TextView>(Resource.Id.disclaimer);
                                disclaimer.Text = _myApplication.Disclaimer.Message;
                                LinearLayout disclaimer_wrapper = FindViewById<LinearLayout>(Resource.Id.disclaimer_wrapper);
                                disclaimer_wrapper.Visibility = ViewStates.Visible;
                            }
                        });
                    }
                }
            }

            _servicesFeedCounter++;
            CheckServicesFeedCounter();
        }

        private void GetStatsInApp()
        {
            WebClient wc = new WebClient();
            wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(GetStatsInApp_DownloadStringCompleted);
            // Requested in both kinds of round, so the stats panel is rebuilt on every refresh.
            wc.DownloadStringAsync(new Uri(_myApplication.GetStatsInAppUrl));
        }

        void GetStatsInApp_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            ((WebClient)sender).DownloadStringCompleted -= new DownloadStringCompletedEventHandler(GetStatsInApp_DownloadStringCompleted);
            if (e.Error != null)
            { RunOnUiThread(() => { DialogHelper.Alert(this, "Erreur", e.Error.Message, false, (res) => { }); }); }
            else
            {
                var json = e.Result;
                MelvadorServiceResult<StatsInApp> serviceResult = JsonConvert.DeserializeObject<MelvadorServiceResult<StatsInApp>>(json);
                if (serviceResult.ServiceResultType == (int)ServiceResultType.Success)
                {
                    if (serviceResult.ServiceResultData != null && serviceResult.ServiceResultData.data != null)
                    {
                        RunOnUiThread(() =>
                        {
                            var stats_container = FindViewById<LinearLayout>(Resource.Id.stats_container);
                            // The container is emptied first, so each round replaces the rows
                            // instead of appending a second set.
                            stats_container.RemoveAllViews();
                            stats_container.SetPadding(DpToPixels(10), DpToPixels(5), DpToPixels(10), DpToPixels(5));

                            foreach (var itemStats in serviceResult.ServiceResultData.data)
                            {
                                TextView tv = new TextView(this);
                                // Each stat becomes one left-aligned "label: value" line in the
                                // dark main colour.
                                tv.Text = itemStats.label + ": " + itemStats.value;
                                tv.Gravity = GravityFlags.Left;
                                tv.SetTextColor(this.Resources.GetColor(Resource.Color.dark_main_color));
                                stats_container.AddView(tv);
                            }

                            // The fan page likes line is added only for Facebook users whose
                            // FanPage has already loaded by the time the stats arrive.
                            if (_myApplication.Settings.IsFacebookUser && _myApplication.FanPage != null)
                            {
                                TextView tv_fanpage = new TextView(this);
                                tv_fanpage.Text = "Nombre de like page facebook: " + _myApplication.FanPage.likes.ToString();
                                tv_fanpage.Gravity = GravityFlags.Left;
                                tv_fanpage.SetTextColor(this.Resources.GetColor(Resource.Color.dark_main_color));
                                stats_container.AddView(tv_fanpage);
                            }
                        });
                    }
                }
            }

            // Counted in every case, including network errors and non-success results.
            _servicesFeedCounter++;
            CheckServicesFeedCounter();
        }

        /// <summary>
        /// This turns a dp value into pixels. For example, 10 at density 2 gives 20.
        /// </summary>
        private int DpToPixels(float dp)
        {
            // ApplyDimension with Dip multiplies by the display density, and the cast then
            // truncates. For example, 5 dp at density 1.5 gives 7.5, which becomes 7.
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, this.Resources.DisplayMetrics);
        }
    }
}
