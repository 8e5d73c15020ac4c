using System.IO;
using System.Linq;
using System.Threading;
using StandIn;
using Xunit;
using static Phone;

/// <summary>One test a user scenario, driven as a user drives the device.</summary>
public class ScenarioTests
{
    [Fact]
    public void FirstStartOpensLoginAndOfflineAlertClosesApp()
    {
        // A first install opens on the login screen; with the network off, a restart expects the
        // offline alert, and confirming it closes the app.
        Assert.Contains("== LoginActivity ==", Start());
        Device.Current.NetworkOn = false;
        Assert.Contains("Vous n'êtes pas connecté", Run("restart"));
        Assert.Contains("== app closed ==", Run("ok"));
    }

    [Fact]
    public void CreateAccount()
    {
        string name = NewName(), email = name + "@mail.example";
        Start();
        Run("tap btnLoginInfosRadars");
        // Only the e-mail is typed, so the required-fields alert is expected before anything
        // reaches the server.
        Assert.Contains("Le pseudo et l'e-mail sont obligatoires.", Run("tap btnCreateAccount", "type txtCreateEmail " + email, "tap btnRegister"));
        Assert.Contains("Les mots de passe ne correspondent pas.", Run("ok", "type txtCreatePseudo " + name, "type txtCreatePassword a", "type txtConfirmPassword b", "tap btnRegister"));
        // The confirmation is retyped to match "a"; year index 30 expects a YearOfBirth starting
        // with 1980, and of the two gender buttons the last tapped one is stored, giving "F".
        var screen = Run("ok", "type txtConfirmPassword a", "pick spnYearOfBirth 30", "tap radioMen", "tap radioWoman", "tap btnRegister");
        Assert.Contains("== dialog: Bravo ! ==", screen);
        var account = AccountNamed(name);
        Assert.Equal("F", account.GetProperty("Gender").GetString());
        Assert.StartsWith("1980", account.GetProperty("YearOfBirth").GetString());
        Assert.Contains("To: " + email, Outbox);
        Assert.Contains("== LoginInfosRadarsActivity ==", Run("ok"));
        // Same e-mail with a new name expects the server's duplicate e-mail message.
        Assert.Contains("Cette adresse e-mail est déjà utilisée.", Register(NewName(), email));
    }

    [Fact]
    public void LogInWithAccount()
    {
        string name = NewName(), email = name + "@mail.example";
        Start();
        Run("tap btnLoginInfosRadars");
        Assert.Contains("Veuillez introduire votre e-mail et votre mot de passe.", Run("tap btnConnect"));
        Run("ok");
        Register(name, email);
        Run("ok");
        Assert.Contains("Le mot de passe est incorrect.", LogIn(email, "wrong"));
        var screen = Run("ok", "type etxtPassword pw-" + name, "tap btnConnect");
        // The right password on an unverified account gets the server's 402 alert; confirming it
        // expects the app to request a new verification mail, so the outbox then holds two mails
        // to this address.
        Assert.Contains("Votre adresse e-mail n'a pas encore été vérifiée.", screen);
        Assert.Contains("Un nouvel e-mail de vérification vous a été envoyé.", Run("ok"));
        Assert.Equal(2, Outbox.Split("To: " + email).Length - 1);
        Verify(email);
        // The fields are still filled, so tapping connect again after verifying logs in.
        screen = Run("ok", "tap btnConnect");
        Assert.Contains("== HomePageActivity ==", screen);
        Assert.Contains("username TextView \"" + name + "\"", screen);
    }

    [Fact]
    public void ForgottenPassword()
    {
        var name = NewName();
        SignUp(name);
        Run("tap settings_wrapper", "tap btn_disconnect", "tap btnLoginInfosRadars");
        // Confirming the lost-password dialog empty expects the e-mail prompt.
        Assert.Contains("Veuillez introduire votre e-mail.", Run("tap btnLostPassword", "ok"));
        Assert.Contains("Un nouveau mot de passe vous a été envoyé par e-mail.", Run("ok", "tap btnLostPassword", "dialog " + name + "@mail.example", "ok"));
        // Takes the text after the last temporary-password prefix up to the newline; Last picks
        // the newest mail, since the outbox is shared by every test.
        var password = Outbox.Split("Votre mot de passe temporaire: ").Last().Split('\n')[0];
        Assert.Contains("== HomePageActivity ==", Run("ok", "type etxtUsername " + name + "@mail.example", "type etxtPassword " + password, "tap btnConnect"));
    }

    [Fact]
    public void LogInWithFacebook()
    {
        Start();
        Assert.Contains("La connexion avec Facebook a été annulée.", Run("tap btnLoginFacebook", "back"));
        // With the network off, the sign-in error shows its reason and no progress dialog is left
        // on screen.
        var screen = Run("ok", "tap btnLoginFacebook", "type fbName Anne Delvaux", "net off", "tap btnFbSignIn");
        Assert.Contains("Reason: One or more errors occurred. (Network is unreachable)", screen);
        Assert.DoesNotContain("== progress", screen);
        screen = Run("ok", "net on", "tap btnLoginFacebook", "type fbName Anne Delvaux", "tap btnFbSignIn");
        Assert.Contains("username TextView \"Anne Delvaux\"", screen);
        Assert.True(AccountNamed("Anne Delvaux").GetProperty("IsFacebookUser").GetBoolean());
        // After a restart and tapping ad_layout, the Facebook user is still logged in.
        Assert.Contains("username TextView \"Anne Delvaux\"", Run("restart", "tap ad_layout"));
    }

    [Fact]
    public void ReturningStartShowsPartnerAdThenInterstitial()
    {
        var name = NewName();
        SignUp(name);
        var content = File.ReadAllText(ContentFile);
        // Shortens the ad's Duration from 5 to 1 and raises its Cap from 2 to 3 in the shared
        // content file; the replaced text must match content.json exactly, or nothing changes. The
        // try block restarts three times, and each restart expects the partner ad.
        File.WriteAllText(ContentFile, content.Replace("\"Duration\": 5", "\"Duration\": 1").Replace("\"Cap\": 2", "\"Cap\": 3"));
        try
        {
            var screen = Run("restart");
            Assert.Contains("ad_image ImageView image=http://api.example/ads/ad1-large.png", screen);
            Assert.Equal(1, AccountNamed(name).GetProperty("Impressions").GetProperty("1").GetInt32());
            // Waits past the one-second duration, after which the ad screen is expected to have
            // given way to home.
            Thread.Sleep(1500);
            Assert.Contains("== HomePageActivity ==", Run("screen"));
            // Tapping the ad image opens its link in a web view and records one click on the
            // server.
            Assert.Contains("ad_web_view WebView url=http://partner.example/entretien", Run("restart", "tap ad_image"));
            Assert.Equal(1, AccountNamed(name).GetProperty("Clicks").GetProperty("1").GetInt32());
            Thread.Sleep(1500);
            // Once the link is open, the duration elapsing leaves the web view in place; back from
            // it goes home.
            Assert.Contains("ad_web_view WebView", Run("screen"));
            Assert.Contains("== HomePageActivity ==", Run("back"));
            // Tapping ad_layout goes home straight away; after the wait, back from home closes the
            // app.
            Assert.Contains("== HomePageActivity ==", Run("restart", "tap ad_layout"));
            Thread.Sleep(1500);
            Assert.Contains("== app closed ==", Run("back"));
        }
        finally { File.WriteAllText(ContentFile, content); }
        // With the original content back, the restart expects an interstitial instead of the
        // partner ad, and one impression counted under key 0.
        Assert.Contains("interstitial ad of unit", Run("restart"));
        Assert.Contains("== HomePageActivity ==", Run("back"));
        Assert.Equal(1, AccountNamed(name).GetProperty("Impressions").GetProperty("0").GetInt32());
    }

    [Fact]
    public void ReturningStartWithOldVersionOpensMarket()
    {
        SignUp(NewName());
        var content = File.ReadAllText(ContentFile);
        // Raises MinVersion above the app's version so checkValidity fails; the replaced text must
        // match content.json exactly.
        File.WriteAllText(ContentFile, content.Replace("\"MinVersion\": \"2.0.0\"", "\"MinVersion\": \"3.0\""));
        try
        {
            Assert.Contains("veuillez la mettre à jour", Run("restart", "tap ad_layout"));
            Assert.Contains("opened by another app: VIEW market://details?id=be.zenvitra.InfosRadars", Run("ok"));
        }
        finally { File.WriteAllText(ContentFile, content); }
    }

    [Fact]
    public void ReturningStartWithUnknownAccountGoesToLogin()
    {
        SignUp(NewName());
        var preferences = Path.Combine(Device.Current.DataDir, "mainPreferences.json");
        // Prefixes the stored UniqueId with "gone" so it names no server account; this relies on
        // the file holding the compact form "UniqueId":" and expects a restart to open login.
        File.WriteAllText(preferences, File.ReadAllText(preferences).Replace("\"UniqueId\":\"", "\"UniqueId\":\"gone"));
        Assert.Contains("== LoginActivity ==", Run("restart"));
    }

    [Fact]
    public void HomeShowsFeedStatsDisclaimerAndBanner()
    {
        var name = NewName();
        SignUp(name);
        // Posted straight to the server: the second post, province 7 and category 2, is newer, so
        // it is expected first.
        PostIncident(name, "Travaux sur la E411 à Wavre " + name, 0, 0);
        PostIncident(name, "Contrôle à Mons " + name, 7, 2);
        var screen = Run("tap refresh_button", "tap stats_wrapper");
        // Only the text from home_page_listview on is checked, so earlier screen lines can't
        // satisfy the asserts.
        var rows = screen.Substring(screen.IndexOf("home_page_listview"));
        Assert.True(rows.IndexOf("Contrôle à Mons") < rows.IndexOf("Travaux sur la E411"));
        // The three lines after the first three of the list are expected to be the newest row's
        // icon, province and author, so this depends on the order in which the screen lists a
        // row's views.
        Assert.Equal(new[] { "ImageViewType ImageView image=@drawable/icon_checkpoint", "TextViewProvinceTitle TextView \"Hainaut \" color=#C2185B", "TextViewFrom TextView \"" + name + "\"" },
            rows.Split('\n').Skip(3).Take(3).Select(l => l.Trim()));
        Assert.Contains("TextViewTimeInfo TextView \"il y a quelques secondes\"", rows);
        Assert.Contains("TextViewProvinceTitle TextView \"National \"", rows);
        Assert.Contains("image=@drawable/icon_construction", rows);
        // stats_wrapper opened the stats panel with the message count; the disclaimer and the
        // banner are expected on the same screen.
        Assert.Contains("TextView \"Messages: ", screen);
        Assert.Contains("disclaimer TextView \"Soyez prudents", screen);
        Assert.Contains("banner ad of unit YOUR_ADMOB_BANNER_ID", screen);
        // A second tap on stats_wrapper closes the panel.
        Assert.DoesNotContain("stats_panel", Run("tap stats_wrapper"));
        var account = AccountNamed(name);
        // The app sent its device stats and a push token to the server when it started.
        Assert.Equal("Stand-in phone", account.GetProperty("Stats").GetProperty("DeviceName").GetString());
        Assert.StartsWith("push-", account.GetProperty("Token").GetString());
    }

    [Fact]
    public void ProvinceFilterReloadsAndHolds()
    {
        var name = NewName();
        SignUp(name);
        PostIncident(name, "Radar à Arlon " + name, 10, 3);
        PostIncident(name, "Radar à Namur " + name, 11, 3);
        PostIncident(name, "Grève nationale " + name, 0, 0);
        var screen = Run("tap filter_button");
        // Twelve province checkboxes, with the all-provinces label while none is ticked.
        Assert.Equal(12, Lines(screen, "ProvinceCheckBox").Length);
        Assert.Contains("ProvinceText TextView \"Toutes les provinces\"", screen);
        // Ticking only 10 keeps Arlon and the national post (province 0) and drops Namur.
        screen = Run("tap ProvinceCheckBox 10", "ok");
        Assert.Contains("Radar à Arlon " + name, screen);
        Assert.Contains("Grève nationale " + name, screen);
        Assert.DoesNotContain("Radar à Namur " + name, screen);
        // The filter still holds after a restart.
        screen = Run("restart", "tap ad_layout");
        Assert.Contains("Radar à Arlon " + name, screen);
        Assert.Contains("Grève nationale " + name, screen);
        Assert.DoesNotContain("Radar à Namur " + name, screen);
    }

    [Fact]
    public void RefreshReloadsAndOfflineAlerts()
    {
        var name = NewName();
        SignUp(name);
        PostIncident(name, "Accident à Gand " + name, 6, 4);
        Assert.Contains("Accident à Gand " + name, Run("tap refresh_button"));
        Device.Current.NetworkOn = false;
        // Refreshing with the network off expects the network alert instead of a reload.
        Assert.Contains("Problème réseau", Run("tap refresh_button"));
    }

    [Fact]
    public void NewIncident()
    {
        var name = NewName();
        SignUp(name);
        Assert.Contains("new_incident_popup LinearLayout", Run("tap share_button"));
        var screen = Run("tap btn_new_incident_speed");
        // The speed button prefills the message, with Bruxelles as default province; posting that
        // bare prefill expects a request to name the place.
        Assert.Contains("txtNewIncident EditText \"Contrôle vitesse à \"", screen);
        Assert.Contains("spnDefaultProvince Spinner selected=\"Bruxelles\"", screen);
        Assert.Contains("précisez le lieu", Run("tap btnPostNewIncident"));
        // Picks spinner index 2, then turns the network off before posting.
        Run("ok", "type txtNewIncident Contrôle vitesse à Uccle, avenue Churchill", "pick spnDefaultProvince 2", "net off", "tap btnPostNewIncident");
        screen = Run("ok");
        // The failure keeps the typed text and leaves no progress dialog, so the user can post
        // again.
        Assert.Contains("Connection refused", screen);
        Assert.DoesNotContain("== progress", screen);
        Assert.Contains("txtNewIncident EditText \"Contrôle vitesse à Uccle, avenue Churchill\"", screen);
        screen = Run("ok", "net on", "tap btnPostNewIncident", "ok");
        Assert.Contains("== HomePageActivity ==", screen);
        Assert.Contains("Contrôle vitesse à Uccle, avenue Churchill", screen);
        var post = PostsWith("Contrôle vitesse à Uccle, avenue Churchill").Single();
        // The speed button gives category 2, and spinner index 2 is stored as ProvinceId 3: the id
        // is one more than the index.
        Assert.Equal(2, post.GetProperty("Category").GetInt32());
        Assert.Equal(3, post.GetProperty("ProvinceId").GetInt32());
        // Cancelling the form and closing the popup both return to home.
        Assert.Contains("== HomePageActivity ==", Run("tap share_button", "tap btn_new_incident_police", "tap btnCancelNewIncident"));
        Assert.DoesNotContain("new_incident_popup", Run("tap share_button", "tap close_new_incident_popup"));
    }

    [Fact]
    public void IncidentDetailAfterInterstitial()
    {
        var name = NewName();
        SignUp(name);
        PostIncident(name, "Radar au Cinquantenaire " + name, 4, 3);
        // Opening the first row right after a refresh expects an interstitial; back closes it and
        // shows the incident.
        var screen = Run("tap refresh_button", "pick home_page_listview 0");
        Assert.Contains("interstitial ad of unit", screen);
        screen = Run("back");
        Assert.Contains("textViewIncidentUserName TextView \"" + name + "\"", screen);
        // Date expected as dd-MM-yyyy HH:mm, followed by the platform PostIncident sent.
        Assert.Matches("textViewIncidentDate TextView \"\\d\\d-\\d\\d-\\d{4} \\d\\d:\\d\\d \\| iOS\"", screen);
        Assert.Contains("textViewIncidentProvince TextView \"Bruxelles \"", screen);
        Assert.Contains("textViewIncidentMessage TextView \"Radar au Cinquantenaire " + name + "\"", screen);
        Assert.Contains("bannerContainerIncident FrameLayout", screen);
        // The next two openings go straight to the incident and the third shows the interstitial
        // again: one opening in three, starting with the first.
        Assert.Contains("== IncidentActivity ==", Run("back", "pick home_page_listview 0"));
        Assert.Contains("== IncidentActivity ==", Run("back", "pick home_page_listview 0"));
        Assert.Contains("interstitial ad of unit", Run("back", "pick home_page_listview 0"));
    }

    [Fact]
    public void CommentIsStoredAndCounted()
    {
        var name = NewName();
        SignUp(name);
        PostIncident(name, "Bouchon à Liège " + name, 8, 0);
        Run("tap refresh_button", "pick home_page_listview 0", "back");
        // Sending an empty comment expects a prompt.
        Assert.Contains("Veuillez écrire un commentaire.", Run("tap buttonSendComment"));
        // With the network off, the error shows its reason and no progress dialog remains.
        var screen = Run("ok", "type editTextComment Toujours là", "net off", "tap buttonSendComment", "ok");
        Assert.Contains("Reason: Connection refused", screen);
        Assert.DoesNotContain("== progress", screen);
        // Retrying shows the comment and clears the field back to its hint.
        screen = Run("ok", "net on", "tap buttonSendComment", "ok");
        Assert.Contains("TextViewMessage TextView \"Toujours là\"", screen);
        Assert.Contains("editTextComment EditText \"Écrire un commentaire...\"", screen);
        Assert.Equal("Toujours là", PostsWith("Bouchon à Liège " + name)[0].GetProperty("Comments")[0].GetProperty("Message").GetString());
        // The home row then counts one comment.
        Assert.Contains("TextViewCommentsCount TextView \"1\"", Run("back"));
    }

    [Fact]
    public void LikeOnce()
    {
        var name = NewName();
        SignUp(name);
        PostIncident(name, "Flash à Louvain " + name, 2, 3);
        Run("tap refresh_button", "pick home_page_listview 0", "back");
        // The first like is confirmed and stored once on the server.
        Assert.Contains("Votre like a été enregistré correctement.", Run("tap linearLayoutLike"));
        Assert.Single(PostsWith("Flash à Louvain " + name)[0].GetProperty("Likes").EnumerateArray());
        // A second like expects the server's duplicate message in an error dialog, and a restart
        // doesn't change that.
        Assert.Contains("== dialog: Erreur ==\nVous avez déjà liké ce message.", Run("back", "tap linearLayoutLike"));
        Assert.Contains("Vous avez déjà liké ce message.", Run("ok", "tap linearLayoutLike"));
        Assert.Contains("Vous avez déjà liké ce message.", Run("restart", "tap ad_layout", "pick home_page_listview 0", "tap linearLayoutLike"));
    }

    [Fact]
    public void ShareIncidentAndApp()
    {
        var name = NewName();
        SignUp(name);
        PostIncident(name, "Radar à Hasselt " + name, 9, 3);
        // Sharing the app opens a chooser with a plain-text send.
        Assert.Contains("opened by another app: CHOOSER title=Partager l'application avec intent=[SEND type=text/plain", Run("tap app_share_wrapper"));
        var screen = Run("tap refresh_button", "pick home_page_listview 0", "back", "tap linearLayoutShare");
        // Sharing an incident sends its message with a fixed subject.
        Assert.Contains("CHOOSER title=Partager avec intent=[SEND type=text/plain subject=Incident Infos Radars text=Radar à Hasselt " + name, screen);
        SignInFacebook("Paul " + name);
        // For a Facebook user the app share posts to the wall and writes the page link to
        // facebook.json.
        Assert.Contains("L'application est maintenant partagée sur votre wall.", Run("tap app_share_wrapper", "ok"));
        Assert.Contains("\"link\": \"http://www.facebook.com/sample.page\"", File.ReadAllText(Path.Combine(Device.Current.DataDir, "facebook.json")));
    }

    [Fact]
    public void DrawerEntries()
    {
        SignUp(NewName());
        // Each drawer entry opens its screen or an outside app; disconnecting leads to login,
        // which stays after a restart.
        Assert.Contains("textViewInstructions TextView \"Choisissez vos provinces", Run("tap settings_wrapper", "tap btn_instructions"));
        Assert.Contains("txtDisclaimerContent TextView \"Infos Radars relaie", Run("back", "tap settings_wrapper", "tap btn_disclaimer"));
        Assert.Contains("Urgences: 112", Run("back", "tap settings_wrapper", "tap btn_contact"));
        Assert.Contains("opened by another app: VIEW http://www.facebook.com/sample.page", Run("back", "tap settings_wrapper", "tap btn_like"));
        Assert.Contains("opened by another app: VIEW market://details", Run("tap btn_rate"));
        Assert.Contains("SEND type=message/rfc822 email=contact@mail.example subject=Suggestion pour Infos Radars", Run("tap btn_send_suggestion"));
        Assert.Contains("== LoginActivity ==", Run("tap btn_disconnect"));
        Assert.Contains("== LoginActivity ==", Run("restart"));
    }

    [Fact]
    public void SettingsForFacebookUsers()
    {
        // An e-mail account's drawer has no btn_settings.
        Assert.DoesNotContain("btn_settings", SignUp(NewName()) + Run("tap settings_wrapper"));
        var name = "Marie " + NewName();
        SignInFacebook(name);
        // Spinner index 6 and checkbox 1 are stored as DefaultProvince 7 and notification province
        // 2: one more than each index.
        var screen = Run("tap settings_wrapper", "tap btn_settings", "pick default_province_spinner 6", "tap province_checkbox 1", "tap notification_toggle", "tap save_button_layout");
        Assert.Contains("Ils seront appliqués au prochain démarrage", screen);
        screen = Run("ok");
        Assert.Contains("== HomePageActivity ==", screen);
        var account = AccountNamed(name);
        Assert.Equal(7, account.GetProperty("DefaultProvince").GetInt32());
        Assert.Equal(2, account.GetProperty("ProvinceNotifications")[0].GetInt32());
        Assert.True(account.GetProperty("NotificationSound").GetBoolean());
        // Ticking checkbox 2 and cancelling discards it; reopening expects the saved Hainaut, one
        // ticked box and the toggle on.
        screen = Run("tap settings_wrapper", "tap btn_settings", "tap province_checkbox 2", "tap cancel_button_layout", "tap settings_wrapper", "tap btn_settings");
        Assert.Contains("default_province_spinner Spinner selected=\"Hainaut\"", screen);
        Assert.Equal(new[] { "province_checkbox CheckBox [x] \"\"" }, Lines(screen, "CheckBox [x]"));
        Assert.Contains("notification_toggle ToggleButton [x]", screen);
        // Another Facebook user on the same install expects Bruxelles and nothing ticked, so the
        // previous user's settings do not carry over.
        screen = Run("tap cancel_button_layout", "tap settings_wrapper", "tap btn_disconnect", "tap btnLoginFacebook", "type fbName Luc " + name, "tap btnFbSignIn", "tap settings_wrapper", "tap btn_settings");
        Assert.Contains("default_province_spinner Spinner selected=\"Bruxelles\"", screen);
        Assert.Empty(Lines(screen, "[x]"));
        var next = NewName();
        Run("tap cancel_button_layout", "tap settings_wrapper", "tap btn_disconnect");
        // Signing up again without a new install, the new post's FromId must be the new account's
        // UniqueId.
        SignUp(next, false);
        Run("tap share_button", "tap btn_new_incident_speed", "type txtNewIncident Contrôle à Ath " + next, "tap btnPostNewIncident", "ok");
        Assert.Equal(AccountNamed(next).GetProperty("UniqueId").GetString(), PostsWith("Contrôle à Ath " + next).Single().GetProperty("FromId").GetString());
    }

    [Fact]
    public void PushTokenAndNotification()
    {
        var name = NewName();
        SignUp(name);
        var registration = File.ReadAllText(Path.Combine(Device.Current.DataDir, "push-registration.txt"));
        // The token on the server equals the registration the device wrote.
        Assert.Equal(registration, AccountNamed(name).GetProperty("Token").GetString());
        // A push takes title|text|sound; with sound true the notification is marked (sound).
        Assert.Contains("notification: Alerte | Radar à Namur (sound)", Run("push Alerte|Radar à Namur|true"));
        Assert.Contains("notification: Info | Route dégagée\n", Run("back", "push Info|Route dégagée|false"));
        // Opening a notification starts the app at the splash screen, not at the message.
        var screen = Run("notification 0");
        Assert.Contains("== SplashActivity ==", screen);
        Assert.DoesNotContain("Radar à Namur", screen);
    }

    [Fact]
    public void BackClosesPopupThenApp()
    {
        SignUp(NewName());
        // Back first closes the open popup and stays on home; a second back closes the app.
        Run("tap share_button");
        var screen = Run("back");
        Assert.Contains("== HomePageActivity ==", screen);
        Assert.DoesNotContain("new_incident_popup", screen);
        Assert.Contains("== app closed ==", Run("back"));
    }
}
