// Stand-in for Mono.Android's Android.App: the application, activities, services, receivers,
// dialogs and notifications, run by the device stand-in (Device.cs).
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using StandIn;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    public enum PendingIntentFlags { UpdateCurrent = 134217728 }

    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class BroadcastReceiverAttribute : Attribute
    {
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
    }

    public class Application : Context
    {
        public Application(IntPtr handle, JniHandleOwnership transfer) { }
    }

    public class Activity : Context
    {
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal View Content;

        public Intent Intent { get; set; }
        public bool IsFinishing { get; internal set; }
        public Application Application => Phone.App;
        public Context BaseContext => this;
        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnConfigurationChanged(Configuration newConfig) { }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back) return false;
            OnBackPressed();
            return true;
        }

        /// <summary>
        /// Always passes a null bundle, so an activity here never gets saved state back, unlike
        /// Android, which passes the saved bundle when it re-creates an activity.
        /// </summary>
        internal void PerformCreate() => OnCreate(null);
        internal void PerformResume() => OnResume();
        internal void PerformDestroy() => OnDestroy();
        internal void PerformResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public void SetContentView(int layoutResId) => Content = Phone.Inflate(this, layoutResId);
        public void SetContentView(View view) => Content = view;
        public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);
        public View FindViewById(int id) => Content?.FindViewById<View>(id);

        public void RunOnUiThread(Action action)
        {
            if (Phone.Loop.OnThread) action();
            else Phone.Loop.Run(action);
        }

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public void StartActivity(Intent intent) => StartActivityForResult(intent, -1);
        public void StartActivityForResult(Intent intent, int requestCode) => Phone.Loop.Run(() => Phone.Launch(intent, this, requestCode));

        public void SetResult(Result resultCode, Intent data = null)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void Finish() => Phone.Finish(this);
    }

    public class Service : Context
    {
        public Application Application => Phone.App;
    }

    public abstract class IntentService : Service
    {
        protected abstract void OnHandleIntent(Intent intent);
        internal void PerformHandle(Intent intent) => OnHandleIntent(intent);
    }

    public abstract class BroadcastReceiver
    {
        public abstract void OnReceive(Context context, Intent intent);
        /// <summary>
        /// Empty in this stub; Android keeps the code, data and extras as the result of an ordered
        /// broadcast.
        /// </summary>
        public void SetResult(Result code, string data, Bundle extras) { }
    }

    public class Dialog
    {
        internal readonly Context Owner;
        public Dialog(Context context) { Owner = context; }

        public void Show()
        {
            lock (Owner.Phone.Dialogs)
                if (!Owner.Phone.Dialogs.Contains(this)) Owner.Phone.Dialogs.Add(this);
        }

        public void Dismiss()
        {
            lock (Owner.Phone.Dialogs) Owner.Phone.Dialogs.Remove(this);
        }
    }

    public class AlertDialog : Dialog
    {
        internal string Title, Message, PositiveText, NegativeText;
        internal View View;
        internal EventHandler<DialogClickEventArgs> Positive, Negative;

        protected AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) => Message = message;

        internal void Press(bool positive)
        {
            Dismiss();
            (positive ? Positive : Negative)?.Invoke(this, new DialogClickEventArgs(positive ? -1 : -2));
        }

        public class Builder
        {
            readonly AlertDialog dialog;
            readonly Context context;
            public Builder(Context context) { this.context = context; dialog = new AlertDialog(context); }
            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetTitle(int titleId) => SetTitle(context.GetString(titleId));
            /// <summary>
            /// The icon is ignored in this stub; Android shows it next to the title.
            /// </summary>
            public Builder SetIcon(int iconId) => this;
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetView(View view) { dialog.View = view; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.PositiveText = text; dialog.Positive = handler; return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.NegativeText = text; dialog.Negative = handler; return this; }
            /// <summary>
            /// Returns the one dialog the builder made, so every Create or Show gives the same
            /// object, unlike Android, which makes a new dialog on each call.
            /// </summary>
            public AlertDialog Create() => dialog;

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
    }

    public class PendingIntent
    {
        internal Intent Intent;
        internal Context Context;

        /// <summary>
        /// The request code and flags are ignored in this stub, so each call wraps the given intent
        /// in a new object. Android instead matches an existing PendingIntent, and UpdateCurrent
        /// replaces its extras.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent { Intent = intent, Context = context };

        internal void Send() => Context.Phone.Loop.Run(() => Context.Phone.Launch(Intent, null, -1));
    }

    public class Notification
    {
        internal string Title, Text;
        internal bool AutoCancel;
        internal Android.Net.Uri Sound;
        internal PendingIntent ContentIntent;

        public override string ToString() => Title + " | " + Text + (Sound != null ? " (sound)" : "");
    }

    public class NotificationManager
    {
        readonly Device device;
        internal NotificationManager(Device device) { this.device = device; }
        public void Notify(int id, Notification notification) => device.Notifications[id] = notification;
    }
}
