using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Views;
using Android.Widget;
using InfosRadarsAndroid;
using InfosRadarsAndroid.Adapters;
using InfosRadarsAndroid.Helpers;
using StandIn;
using Xunit;
using static Phone;
using M = InfosRadarsAndroid.Models;

/// <summary>The rules that the user scenarios rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// Five comma lists of keywords; the icons expected in AdapterIconFromCategoryElseKeywords for
    /// messages without a usable category depend on these entries, so changing them changes those
    /// expectations.
    /// </summary>
    static readonly M.CategoryKeywords Keywords = new M.CategoryKeywords
    {
        data = new[] { "accident", "radar,flash", "contrôle,police", "bouchon", "travaux,chantier" }.Select(k => new M.CategoryClass { Keywords = k }).ToList(),
    };

    /// <summary>The row that IncidentsAdapter makes for each incident, on an app started anew.</summary>
    static View[] Rows(params M.Incident[] incidents)
    {
        // Start makes Device.Current a new install, so each call of Rows begins from a freshly
        // started app.
        Start();
        var device = Device.Current;
        View[] rows = null;
        // rows is filled inside the callback given to device.Loop.Invoke; the keywords are set on
        // the application there, before the adapter is made.
        device.Loop.Invoke(() =>
        {
            ((MyApplication)device.App).CategoryKeywords = Keywords;
            var adapter = new IncidentsAdapter(device.Top, incidents.ToList());
            // GetView gets no view to reuse and no parent, so each row is made anew; the index i
            // picks the incident.
            rows = incidents.Select((_, i) => adapter.GetView(i, null, null)).ToArray();
        });
        return rows;
    }

    /// <summary>
    /// Every incident gets id "1" and the time of the call; likes and comments are null unless a
    /// test passes them.
    /// </summary>
    static M.Incident Incident(string message = "x", int category = 0, int province = 0, M.Likes likes = null, M.Comments comments = null) =>
        new M.Incident { id = "1", from = new M.From { name = "a" }, message = message, category = category, ProvinceId = province, likes = likes, comments = comments, created_time = DateTime.Now };

    static string Text(View row, int id) => row.FindViewById<TextView>(id).Text;
    static string Icon(View row) => row.FindViewById<ImageView>(Resource.Id.ImageViewType).Image;

    [Fact]
    public void AdapterCountsTakeServerCountElseEntries()
    {
        // First incident: server like count 5 with one entry, server comment count 0 with two
        // entries; the expected "5" and "2" mean a nonzero count wins and a zero count falls back
        // to the number of entries. The second has null likes and comments and expects "0" for
        // both.
        var rows = Rows(
            Incident(likes: new M.Likes { count = 5, data = new List<M.Like> { new M.Like() } }, comments: new M.Comments { count = 0, data = new List<M.Comment> { new M.Comment(), new M.Comment() } }),
            Incident());
        Assert.Equal(("5", "2"), (Text(rows[0], Resource.Id.TextViewLikesCount), Text(rows[0], Resource.Id.TextViewCommentsCount)));
        Assert.Equal(("0", "0"), (Text(rows[1], Resource.Id.TextViewLikesCount), Text(rows[1], Resource.Id.TextViewCommentsCount)));
    }

    [Fact]
    public void AdapterProvinceLabel()
    {
        // Province 0 expects "National " in grey, 7 expects "Hainaut " in its colour and 12 an
        // empty label; the trailing space belongs to the expected text.
        var rows = Rows(Incident(province: 0), Incident(province: 7), Incident(province: 12));
        Assert.Equal("\"National \" color=#888888", rows[0].FindViewById<TextView>(Resource.Id.TextViewProvinceTitle).Describe());
        Assert.Equal("\"Hainaut \" color=#C2185B", rows[1].FindViewById<TextView>(Resource.Id.TextViewProvinceTitle).Describe());
        Assert.Equal("", Text(rows[2], Resource.Id.TextViewProvinceTitle));
    }

    [Fact]
    public void AdapterIconFromCategoryElseKeywords()
    {
        // Categories 1 to 4 map straight to icons. With category 0 or 5 the icon comes from the
        // message's keywords, matched regardless of case ("CHANTIER"), and "contrôle radar", which
        // holds words of two entries, expects checkpoint; a message with no keyword expects
        // incident.
        var rows = Rows(Incident(category: 1), Incident(category: 2), Incident(category: 3), Incident(category: 4),
            Incident("Gros CHANTIER à Namur"), Incident("flash à Liège", category: 5), Incident("contrôle radar à Mons"), Incident("rien à signaler"));
        Assert.Equal(new[] { "incident", "checkpoint", "enforcement", "construction", "construction", "enforcement", "checkpoint", "incident" },
            rows.Select(r => Icon(r).Replace("@drawable/icon_", "")));
    }

    [Fact]
    public void RelativeTimes()
    {
        // Fractional spans check that values round down: 5.5 minutes expects 5 minutes, 3.2 hours
        // 3 heures, 10.5 days 10 jours; 30 hours expects hier and 45 days un mois.
        string Ago(TimeSpan span) => DateTimeHelper.DateTimeToRelativeTime(DateTime.Now - span);
        Assert.Equal("il y a quelques secondes", Ago(TimeSpan.FromSeconds(30)));
        Assert.Equal("il y a 5 minutes", Ago(TimeSpan.FromMinutes(5.5)));
        Assert.Equal("il y a 3 heures", Ago(TimeSpan.FromHours(3.2)));
        Assert.Equal("hier", Ago(TimeSpan.FromHours(30)));
        Assert.Equal("il y a 10 jours", Ago(TimeSpan.FromDays(10.5)));
        Assert.Equal("il y a un mois", Ago(TimeSpan.FromDays(45)));
        Assert.Equal("il y a 3 mois", Ago(TimeSpan.FromDays(95)));
        Assert.Equal("il y a un an", Ago(TimeSpan.FromDays(400)));
        Assert.Equal("il y a 2 ans", Ago(TimeSpan.FromDays(800)));
    }

    [Fact]
    public void PasswordHashIsWhatServerStores()
    {
        // The app's hash must equal the server's lowercase hex SHA-1 of the UTF-8 bytes, non-ASCII
        // letters included, and the uppercase form must fail, so the comparison is case-sensitive.
        Assert.Equal(Server.Sha1("pässwörd 1"), PasswordHelper.GetSHA1HashData("pässwörd 1"));
        Assert.True(PasswordHelper.ValidateSHA1HashData("secret", Server.Sha1("secret")));
        Assert.False(PasswordHelper.ValidateSHA1HashData("secret", Server.Sha1("secret").ToUpperInvariant()));
    }

    [Fact]
    public void ProvinceFilterIsSavedAsCommaListAndMayBeEmptied()
    {
        SignUp(NewName());
        string Saved() => System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(Device.Current.DataDir, "mainPreferences.json"))).RootElement.GetProperty("ProvinceFilters").GetString();
        // Ticking provinces 4 and 7 saves "4,7"; ticking both again unticks them and the saved
        // value becomes an empty string.
        Run("tap filter_button", "tap ProvinceCheckBox 4", "tap ProvinceCheckBox 7", "ok");
        Assert.Equal("4,7", Saved());
        Run("tap filter_button", "tap ProvinceCheckBox 4", "tap ProvinceCheckBox 7", "ok");
        Assert.Equal("", Saved());
        // After the restart, tapping ad_layout leaves the start screen, and all 12 checkboxes show
        // unticked: an empty saved filter comes back as no province selected.
        Assert.Contains("== SplashActivity ==", Run("restart"));
        Assert.Equal(12, Lines(Run("tap ad_layout", "tap filter_button"), "CheckBox [ ]").Length);
    }
}
