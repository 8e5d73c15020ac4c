// Stand-in for Mono.Android's Android.Content, .Content.PM and .Content.Res: contexts, intents,
// preferences and resources (read from the app's Resources/ folder through its Resource.Designer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views.InputMethods;
using StandIn;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x4000000, ClearTask = 0x8000, ReorderToFront = 0x20000 }

    public enum FileCreationMode { Private = 0, Append = 0x8000 }

    public class Context
    {
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";

        internal readonly Device Phone = Device.Current;

        public Resources Resources => Phone.Resources;
        public Context ApplicationContext => Phone.App;
        public string GetString(int resId) => Resources.GetString(resId);
        /// <summary>
        /// The mode is ignored in this stub; each name maps to one JSON file in the device's data
        /// folder.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => Phone.Preferences(name);
        public void StartService(Intent service) => Phone.StartService(service);

        public object GetSystemService(string name)
        {
            switch (name)
            {
                case ConnectivityService: return new ConnectivityManager(Phone);
                case InputMethodService: return new InputMethodManager();
                case NotificationService: return new NotificationManager(Phone);
                default: return null;
            }
        }
    }

    public class ActivityNotFoundException : Exception { }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface ISharedPreferences
    {
        bool Contains(string key);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        bool Commit();
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, Type type) { Component = type; }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; private set; }
        internal Type Component { get; private set; }
        internal ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, object value) { Extras[name] = value; return this; }
        /// <summary>
        /// The bundle is ignored in this stub, unlike Android, which copies its extras into the
        /// intent.
        /// </summary>
        public Intent PutExtras(Bundle extras) => this;
        public string GetStringExtra(string name) => Extras.TryGetValue(name, out var v) ? v as string : null;
        /// <summary>
        /// Ignored in this stub; Android limits the apps that may resolve the intent to that
        /// package.
        /// </summary>
        public Intent SetPackage(string packageName) => this;
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetClass(Context context, Type type) { Component = type; return this; }

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent("android.intent.action.CHOOSER").PutExtra("android.intent.extra.TITLE", title).PutExtra("android.intent.extra.INTENT", target);

        public override string ToString() =>
            string.Join(" ", new[] { Action?.Substring(Action.LastIndexOf('.') + 1), Data?.ToString(), Type == null ? null : "type=" + Type }.Where(s => s != null)
                .Concat(Extras.Select(e => e.Key.Substring(e.Key.LastIndexOf('.') + 1).ToLowerInvariant() + "=" +
                    (e.Value is string[] list ? string.Join(",", list) : e.Value is Intent inner ? "[" + inner + "]" : e.Value))));
    }

    public class ConnectivityManager
    {
        readonly Device device;
        internal ConnectivityManager(Device device) { this.device = device; }
        public NetworkInfo ActiveNetworkInfo => device.NetworkOn ? new NetworkInfo() : null;
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.Content.Res
{
    public class Configuration
    {
        public Java.Util.Locale Locale { get; set; }
    }

    public class Resources
    {
        readonly Dictionary<string, Dictionary<string, int>> values = new Dictionary<string, Dictionary<string, int>>();
        readonly Dictionary<string, string> strings, colors;
        internal readonly string Folder;

        internal Resources(Assembly app)
        {
            var designer = app.GetCustomAttribute<ResourceDesignerAttribute>();
            foreach (var kind in app.GetType(designer.FullName).GetNestedTypes())
                values[kind.Name] = kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral)
                    .ToDictionary(f => f.Name, f => (int)f.GetRawConstantValue());
            Folder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(app.Location), "Resources");
            strings = Load("Strings.xml", "string");
            colors = Load("Colors.xml", "color");
        }

        Dictionary<string, string> Load(string file, string element) =>
            XDocument.Load(System.IO.Path.Combine(Folder, "values", file)).Root.Elements(element)
                .ToDictionary(e => (string)e.Attribute("name"), e => e.Value.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n"));

        internal int Value(string kind, string name) =>
            values[kind].TryGetValue(name, out var v) ? v : throw new KeyNotFoundException("Resource." + kind + "." + name + " is missing");

        internal string Name(string kind, int value) =>
            values[kind].FirstOrDefault(p => p.Value == value).Key ?? throw new KeyNotFoundException("no Resource." + kind + " " + value);

        /// <summary>A layout's text: a @string/ reference or the literal text.</summary>
        internal string Text(string text) => text.StartsWith("@string/") ? strings[text.Substring(8)] : text;

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Configuration Configuration { get; private set; } = new Configuration();
        /// <summary>
        /// A missing id throws KeyNotFoundException here, where Android throws
        /// Resources.NotFoundException.
        /// </summary>
        public string GetString(int id) => strings[Name("String", id)];
        public Color GetColor(int id) => Color.Parse(colors[Name("Color", id)]);
        /// <summary>
        /// Only the configuration is kept and the metrics are dropped. Strings still come from the
        /// one Strings.xml, so a new locale changes no text here, unlike Android, which loads that
        /// locale's resources.
        /// </summary>
        public void UpdateConfiguration(Configuration config, DisplayMetrics metrics) => Configuration = config;
    }
}
