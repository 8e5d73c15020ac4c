// Stand-in for the phone that runs the app: the host's part of Android (process start, the back
// stack of activities, dialogs, resources, preferences, system services, the network, other apps,
// push and notifications) and the user's taps, given as typed commands. The screen is printed as text.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public class Device
    {
        static readonly HttpCounter httpCounter = new HttpCounter();
        static readonly Type[] viewTypes = typeof(View).Assembly.GetTypes().Where(t => typeof(View).IsAssignableFrom(t)).ToArray();

        public static Device Current { get; private set; }

        static Device() => WebRequest.DefaultWebProxy = HttpClient.DefaultProxy = new NetworkProxy(HttpClient.DefaultProxy);

        public readonly string DataDir;
        public readonly Looper Loop = new Looper();
        public readonly Resources Resources;
        public readonly Assembly AppAssembly;
        public bool NetworkOn = true;
        public Application App { get; private set; }
        internal readonly List<Activity> Stack = new List<Activity>();
        internal readonly List<Dialog> Dialogs = new List<Dialog>();
        internal readonly SortedDictionary<int, Notification> Notifications = new SortedDictionary<int, Notification>();
        readonly List<string> log = new List<string>();
        readonly Dictionary<string, SharedPreferences> preferences = new Dictionary<string, SharedPreferences>();
        string overlay;
        Action overlayClosed;

        Device(Assembly app, string dataDir)
        {
            AppAssembly = app;
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(DataDir);
            Current = this;
            Resources = new Resources(app);
            Loop.Crash = e => Log("crash: " + e);
        }

        /// <summary>Starts the app's process, ending the one before: its [Application] class, then its MainLauncher activity.</summary>
        public static string Start(Assembly app, string dataDir, bool networkOn = true)
        {
            Current?.Loop.Stop();
            var device = new Device(app, dataDir) { NetworkOn = networkOn };
            device.Loop.Invoke(() =>
            {
                var types = app.GetTypes();
                var application = types.First(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
                device.App = (Application)Activator.CreateInstance(application, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                var main = types.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                device.Launch(new Intent(device.App, main), null, -1);
            });
            return device.Screen();
        }

        /// <summary>Runs one command of the user on the current device and returns the screen.</summary>
        public static string Run(string line)
        {
            var device = Current;
            var parts = line.Trim().Split(' ', 2);
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            if (parts[0] == "restart")
                return Start(device.AppAssembly, device.DataDir, device.NetworkOn);
            device.Loop.Invoke(() => device.Command(parts[0], rest));
            return device.Screen();
        }

        void Command(string command, string rest)
        {
            var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int Index(int i) => args.Length > i && int.TryParse(args[i], out var n) ? n : 0;
            switch (command)
            {
                case "tap":
                    Find(args[0], Index(1))?.Tap();
                    break;
                case "type":
                    var words = rest.Split(' ', 3);
                    bool indexed = words.Length == 3 && int.TryParse(words[1], out _);
                    if (Find(words[0], indexed ? Index(1) : 0) is TextView field)
                        field.Text = indexed ? words[2] : rest.Substring(words[0].Length).Trim();
                    break;
                case "pick":
                    var view = Find(args[0], 0);
                    if (view is ListView list) list.PerformItemClick(Index(1));
                    else if (view is Spinner spinner) spinner.SetSelection(Index(1));
                    break;
                case "ok":
                case "cancel":
                    var dialog = TopDialogs().OfType<AlertDialog>().LastOrDefault(d => (command == "ok" ? d.Positive : d.Negative) != null);
                    if (dialog == null) Log("no dialog with " + command);
                    else dialog.Press(command == "ok");
                    break;
                case "dialog":
                    var edit = TopDialogs().OfType<AlertDialog>().Select(d => Shown(d.View).OfType<EditText>().FirstOrDefault()).LastOrDefault(e => e != null);
                    if (edit == null) Log("no dialog with a field");
                    else edit.Text = rest;
                    break;
                case "back":
                    Back();
                    break;
                case "net":
                    NetworkOn = rest == "on";
                    break;
                case "push":
                    var push = rest.Split('|');
                    var intent = new Intent("com.google.android.c2dm.intent.RECEIVE");
                    intent.PutExtra("title", push[0]);
                    intent.PutExtra("message", push.Length > 1 ? push[1] : "");
                    intent.PutExtra("withSound", push.Length > 2 ? push[2] : "false");
                    Broadcast(intent);
                    break;
                case "notification":
                    var notification = Notifications.Values.ElementAtOrDefault(Index(0));
                    if (notification == null) { Log("no such notification"); break; }
                    if (notification.AutoCancel) Notifications.Remove(Notifications.First(n => n.Value == notification).Key);
                    notification.ContentIntent?.Send();
                    break;
                case "screen":
                    break;
                default:
                    Log("commands: tap ID [n] | type ID [n] TEXT | pick ID n | ok | cancel | dialog TEXT | back | net on|off | push TITLE|MESSAGE|WITHSOUND | notification n | restart | screen | quit");
                    break;
            }
        }

        void Back()
        {
            if (overlay != null)
            {
                var closed = overlayClosed;
                overlay = null;
                overlayClosed = null;
                closed?.Invoke();
                return;
            }
            var dialog = TopDialogs().LastOrDefault();
            if (dialog != null) dialog.Dismiss();
            else Top?.OnKeyDown(Keycode.Back, new KeyEvent());
        }

        /// <summary>The n-th shown view of that id on top of the screen, or null with a message.</summary>
        View Find(string id, int n)
        {
            if (overlay != null) { Log("refused: an ad covers the screen (back closes it)"); return null; }
            var dialogs = TopDialogs();
            var root = dialogs.Count > 0 ? (dialogs.Last() as AlertDialog)?.View : Top?.Content;
            var view = Shown(root).Where(v => v.Name == id).ElementAtOrDefault(n);
            if (view == null) Log("refused: no " + id + (n > 0 ? " " + n : "") + " shown" + (dialogs.Count > 0 ? " in the dialog" : ""));
            return view;
        }

        static IEnumerable<View> Shown(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            foreach (var child in view.ShownChildren)
                foreach (var v in Shown(child)) yield return v;
        }

        // ---- activities ----

        internal Activity Top => Stack.LastOrDefault();

        internal void Launch(Intent intent, Activity from, int requestCode)
        {
            // Intents that name no class are only logged, whatever their action. Unlike Android,
            // nothing is resolved and ActivityNotFoundException is never thrown.
            if (intent.Component == null)
            {
                Log("opened by another app: " + intent);
                return;
            }
            var flags = intent.Flags;
            var existing = Stack.LastOrDefault(a => a.GetType() == intent.Component && !a.IsFinishing);
            if (flags.HasFlag(ActivityFlags.NewTask) && flags.HasFlag(ActivityFlags.ClearTask))
                foreach (var a in Stack.ToList()) Remove(a, false);
            else if (existing != null && flags.HasFlag(ActivityFlags.ClearTop))
                foreach (var a in Stack.Skip(Stack.IndexOf(existing)).ToList()) Remove(a, false);
            else if (existing != null && flags.HasFlag(ActivityFlags.ReorderToFront))
            {
                // Only resumes the existing activity, and its Intent stays the one it was created
                // with. Android hands the new intent to it through OnNewIntent.
                Stack.Remove(existing);
                Stack.Add(existing);
                existing.PerformResume();
                return;
            }
            if (Top != null && Top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                Remove(Top, false);
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            activity.Caller = from;
            activity.RequestCode = requestCode;
            Stack.Add(activity);
            // Only create, resume and destroy are run here; the activity that is covered gets no
            // pause or stop, as it would on Android.
            activity.PerformCreate();
            if (!activity.IsFinishing) activity.PerformResume();
        }

        internal void Finish(Activity activity)
        {
            if (activity.IsFinishing) return;
            activity.IsFinishing = true;
            Loop.Run(() => Remove(activity, true));
        }

        void Remove(Activity activity, bool resumeNext)
        {
            activity.IsFinishing = true;
            int i = Stack.IndexOf(activity);
            if (i < 0) return;
            bool wasTop = i == Stack.Count - 1;
            Stack.RemoveAt(i);
            lock (Dialogs) Dialogs.RemoveAll(d => d.Owner == activity);
            if (activity.Caller != null && activity.RequestCode >= 0 && Stack.Contains(activity.Caller))
                activity.Caller.PerformResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            if (resumeNext && wasTop && Top != null && !Top.IsFinishing) Top.PerformResume();
            activity.PerformDestroy();
        }

        // ---- dialogs, overlays, other apps ----

        internal List<Dialog> TopDialogs()
        {
            lock (Dialogs) return Dialogs.Where(d => d.Owner == Top).ToList();
        }

        internal void ShowOverlay(string text, Action closed)
        {
            overlay = text;
            overlayClosed = closed;
        }

        internal void Log(string line)
        {
            lock (log) log.Add(line);
        }

        // ---- services, broadcasts ----

        internal void StartService(Intent intent)
        {
            if (intent.Action == "com.google.android.c2dm.intent.REGISTER")
            {
                // The push service's stand-in: one registration id for this install.
                var file = Path.Combine(DataDir, "push-registration.txt");
                if (!File.Exists(file)) File.WriteAllText(file, "push-" + Guid.NewGuid().ToString("N"));
                var registration = new Intent("com.google.android.c2dm.intent.REGISTRATION");
                registration.PutExtra("registration_id", File.ReadAllText(file));
                Broadcast(registration);
            }
            else if (intent.Component != null && typeof(IntentService).IsAssignableFrom(intent.Component))
                Loop.Run(() => ((IntentService)Activator.CreateInstance(intent.Component)).PerformHandle(intent));
        }

        void Broadcast(Intent intent)
        {
            foreach (var type in AppAssembly.GetTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t)))
                if (type.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)))
                    Loop.Run(() => ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(App, intent));
        }

        internal SharedPreferences Preferences(string name)
        {
            lock (preferences)
            {
                if (!preferences.TryGetValue(name, out var p))
                    preferences[name] = p = new SharedPreferences(Path.Combine(DataDir, name + ".json"));
                return p;
            }
        }

        // ---- layouts ----

        internal View Inflate(Context context, int layout)
        {
            var file = Path.Combine(Resources.Folder, "layout", Resources.Name("Layout", layout) + ".xml");
            return Build(context, XDocument.Load(file).Root);
        }

        View Build(Context context, XElement element)
        {
            string name = element.Name.LocalName;
            // Tag names match view classes without regard to case, unlike Android's inflater, and
            // a dotted name is compared with the full name. Of the attributes, only id, text,
            // checked, src and visibility are read below.
            var type = viewTypes.FirstOrDefault(t => string.Equals(name.Contains('.') ? t.FullName : t.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? throw new InvalidOperationException("no view type " + name);
            var view = (View)Activator.CreateInstance(type, context);
            string Attribute(string a) => (string)element.Attributes().FirstOrDefault(x => x.Name.LocalName == a);
            if (Attribute("id") is string id)
            {
                view.Name = id.Substring(id.IndexOf('/') + 1);
                view.Id = Resources.Value("Id", view.Name);
            }
            if (view is TextView text && Attribute("text") is string t) text.Text = Resources.Text(t);
            if (view is CompoundButton button) button.Checked = Attribute("checked") == "true";
            if (view is ImageView image) image.Image = Attribute("src");
            view.Visibility = Attribute("visibility") == "gone" ? ViewStates.Gone : Attribute("visibility") == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (view is ViewGroup group)
                foreach (var child in element.Elements()) group.AddView(Build(context, child));
            return view;
        }

        // ---- the screen ----

        /// <summary>Waits until the app is idle (nothing queued or under way for a moment), at most 20 s.</summary>
        public void WaitIdle()
        {
            var clock = Stopwatch.StartNew();
            for (int quiet = 0; quiet < 3 && clock.ElapsedMilliseconds < 20000;)
            {
                Thread.Sleep(25);
                quiet = Loop.Pending <= 0 ? quiet + 1 : 0;
            }
        }

        string Screen()
        {
            WaitIdle();
            var screen = new StringBuilder();
            Loop.Invoke(() =>
            {
                if (Top == null) screen.AppendLine("== app closed ==");
                else
                {
                    screen.AppendLine("== " + Top.GetType().Name + " ==");
                    Render(Top.Content, 0, screen);
                }
                foreach (var dialog in TopDialogs())
                {
                    if (dialog is ProgressDialog progress) { screen.AppendLine("== progress: " + progress.Message + " =="); continue; }
                    var alert = (AlertDialog)dialog;
                    screen.AppendLine("== dialog: " + alert.Title + " ==");
                    if (alert.Message != null) screen.AppendLine(alert.Message);
                    Render(alert.View, 1, screen);
                    screen.AppendLine((alert.Positive != null ? "[ok: " + alert.PositiveText + "] " : "") + (alert.Negative != null ? "[cancel: " + alert.NegativeText + "]" : ""));
                }
                if (overlay != null) screen.AppendLine("== " + overlay + " (back closes it) ==");
                foreach (var n in Notifications) screen.AppendLine("notification: " + n.Value);
                lock (log)
                {
                    foreach (var line in log) screen.AppendLine("* " + line);
                    log.Clear();
                }
            });
            return screen.ToString();
        }

        static void Render(View view, int depth, StringBuilder screen)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return;
            string state = view.Describe();
            if (view.Name != null || state != "")
            {
                screen.Append(' ', depth * 2).AppendLine(((view.Name ?? "") + " " + view.GetType().Name + " " + state).Trim());
                depth++;
            }
            int row = 0;
            foreach (var child in view.ShownChildren)
            {
                if (view is ListView) screen.Append(' ', depth * 2).AppendLine("row " + row++ + ":");
                Render(child, view is ListView ? depth + 1 : depth, screen);
            }
        }
    }

    /// <summary>The phone's network for the app's requests: the proxy that http_proxy names, or, with the network off, a closed port, so that they fail.</summary>
    sealed class NetworkProxy : IWebProxy
    {
        static readonly Uri Closed = new Uri("http://127.0.0.1:1");
        readonly IWebProxy proxy;
        public NetworkProxy(IWebProxy proxy) { this.proxy = proxy; }
        public ICredentials Credentials { get; set; }
        public Uri GetProxy(Uri destination) => Device.Current?.NetworkOn == false ? Closed : proxy.GetProxy(destination);
        public bool IsBypassed(Uri host) => Device.Current?.NetworkOn != false && proxy.IsBypassed(host);
    }

    /// <summary>SharedPreferences kept as a JSON file in the device's data folder.</summary>
    class SharedPreferences : ISharedPreferences
    {
        readonly string file;
        readonly Dictionary<string, JsonElement> values;

        public SharedPreferences(string file)
        {
            this.file = file;
            values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
        }

        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        /// <summary>
        /// A key that holds a number makes GetString throw InvalidOperationException, and a string
        /// makes GetInt throw, where Android throws ClassCastException.
        /// </summary>
        public string GetString(string key, string defValue) { lock (values) return values.TryGetValue(key, out var v) ? v.GetString() : defValue; }
        public int GetInt(string key, int defValue) { lock (values) return values.TryGetValue(key, out var v) ? v.GetInt32() : defValue; }
        public ISharedPreferencesEditor Edit() => new Editor(this);

        class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            public Editor(SharedPreferences owner) { this.owner = owner; }
            public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutInt(string key, int value) { changes[key] = value; return this; }

            /// <summary>
            /// Gives true or throws, where Android's commit returns false when the write fails;
            /// each commit rewrites the whole file.
            /// </summary>
            public bool Commit()
            {
                lock (owner.values)
                {
                    foreach (var change in changes)
                        if (change.Value == null) owner.values.Remove(change.Key);
                        else owner.values[change.Key] = JsonSerializer.SerializeToElement(change.Value);
                    File.WriteAllText(owner.file, JsonSerializer.Serialize(owner.values));
                }
                return true;
            }
        }
    }
}
