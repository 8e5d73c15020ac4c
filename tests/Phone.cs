using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the app on the device stand-in as a user does, against the server stand-in on a loopback port.</summary>
public static class Phone
{
    public static readonly string Data = Path.Combine(Path.GetTempPath(), "infosradars-" + Guid.NewGuid().ToString("N"));
    public static readonly string ContentFile = Path.Combine(Data, "content.json");

    static Phone()
    {
        Directory.CreateDirectory(Data);
        File.Copy(Path.Combine(AppContext.BaseDirectory, "content.json"), ContentFile);
        var server = Server.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", Path.Combine(Data, "server"), "--content", ContentFile });
        server.StartAsync().GetAwaiter().GetResult();
        Environment.SetEnvironmentVariable("http_proxy", server.Urls.First());
        Environment.SetEnvironmentVariable("https_proxy", server.Urls.First());
    }

    /// <summary>A new install of the app, started: its screen.</summary>
    public static string Start() => Device.Start(Assembly.Load("InfosRadarsAndroid"), Path.Combine(Data, "device-" + Guid.NewGuid().ToString("N")));

    /// <summary>Runs the commands and returns the last screen.</summary>
    public static string Run(params string[] commands) => commands.Aggregate("", (screen, command) => Device.Run(command));

    public static string NewName() => "u" + Guid.NewGuid().ToString("N").Substring(0, 8);

    public static string Register(string name, string email) => Run("tap btnCreateAccount", "type txtCreatePseudo " + name, "type txtCreateEmail " + email,
        "type txtCreatePassword pw-" + name, "type txtConfirmPassword pw-" + name, "tap btnRegister");

    public static string LogIn(string email, string password) => Run("type etxtUsername " + email, "type etxtPassword " + password, "tap btnConnect");

    /// <summary>Opens the verification link that the server mailed last to that address.</summary>
    public static void Verify(string email) =>
        new HttpClient().GetStringAsync(Regex.Matches(Outbox, "To: " + Regex.Escape(email) + "\n.*\n.*(http://\\S+)").Last().Groups[1].Value).Wait();

    /// <summary>A new install (or the app as it is, on the login screen) where a new account signs up, verifies its e-mail and logs in: the home screen.</summary>
    public static string SignUp(string name, bool newInstall = true)
    {
        if (newInstall) Start();
        Run("tap btnLoginInfosRadars");
        Register(name, name + "@mail.example");
        Run("ok");
        Verify(name + "@mail.example");
        return LogIn(name + "@mail.example", "pw-" + name);
    }

    /// <summary>A new install where a Facebook user signs in: the home screen.</summary>
    public static string SignInFacebook(string name)
    {
        Start();
        return Run("tap btnLoginFacebook", "type fbName " + name, "tap btnFbSignIn");
    }

    public static string Outbox => File.ReadAllText(Path.Combine(Data, "server", "outbox.txt"));
    public static JsonElement State => JsonDocument.Parse(File.ReadAllText(Path.Combine(Data, "server", "state.json"))).RootElement;
    public static JsonElement AccountNamed(string name) => State.GetProperty("Accounts").EnumerateArray().First(a => a.GetProperty("Username").GetString() == name);
    public static JsonElement[] PostsWith(string message) => State.GetProperty("Posts").EnumerateArray().Where(p => p.GetProperty("Message").GetString() == message).ToArray();

    /// <summary>Posts an incident as that account, straight to the server.</summary>
    public static void PostIncident(string name, string message, int province, int category)
    {
        var json = JsonSerializer.Serialize(new { from_name = name, from_id = "x", message, UniqueId = AccountNamed(name).GetProperty("UniqueId").GetString(), category = category.ToString(), Plateform = "iOS", ProvinceId = province });
        new HttpClient().PostAsync("http://incidents.example/facebookService/sendPost", new StringContent(json)).Result.EnsureSuccessStatusCode();
    }

    /// <summary>The screen's lines that hold the text, in order.</summary>
    public static string[] Lines(string screen, string text) => screen.Split('\n').Where(l => l.Contains(text)).Select(l => l.Trim()).ToArray();
}
