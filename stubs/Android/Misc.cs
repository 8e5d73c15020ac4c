// Stand-in for the rest of Mono.Android that the app calls: Android.OS, .Runtime, .Graphics,
// .Graphics.Drawables, .Net, .Util, .Media, .Locations, Java.Util, the framework's
// Android.Resource, and Android.Support.V4.App (NotificationCompat, TaskStackBuilder).
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using StandIn;

namespace Android.OS
{
    /// <summary>
    /// Held here counts Acquire and Release calls, so releasing more often than acquiring leaves it
    /// negative, whereas Android's reference-counted wake lock throws on an under-locked release
    /// and reports only whether it is held.
    /// </summary>
    public interface IBinder { }

    public class Bundle { }

    public static class Build
    {
        public static string Model => "Stand-in phone";
        public static string Manufacturer => "Stand-in";
        public static string Hardware => "console";
        public static string Product => "standin";

        public static class VERSION
        {
            public static string Release => "4.4.2";
        }
    }

    public enum WakeLockFlags { Partial = 1 }

    public class PowerManager
    {
        public static PowerManager FromContext(Context context) => new PowerManager();
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock();

        public class WakeLock
        {
            public int Held { get; private set; }
            public void Acquire() => Held++;
            public void Release() => Held--;
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0 }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        static bool done;

        /// <summary>Has the app's designer hand its ids to the libraries (Resource.UpdateIdValues), once.</summary>
        public static void UpdateIdValues()
        {
            if (done || Device.Current == null) return;
            done = true;
            var app = Device.Current.AppAssembly;
            app.GetType(app.GetCustomAttribute<ResourceDesignerAttribute>().FullName).GetMethod("UpdateIdValues")?.Invoke(null, null);
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b) { R = (byte)r; G = (byte)g; B = (byte)b; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public static Color Gray => new Color(0x88, 0x88, 0x88);

        internal static Color Parse(string hex)
        {
            int v = Convert.ToInt32(hex.TrimStart('#').Substring(hex.Length > 7 ? 2 : 0), 16);
            return new Color(v >> 16 & 255, v >> 8 & 255, v & 255);
        }

        public override string ToString() => $"#{R:X2}{G:X2}{B:X2}";
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        public Drawable(string source) { Source = source; }
        public string Source { get; }
        public override string ToString() => Source;
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string uri;
        Uri(string uri) { this.uri = uri; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => uri;
    }

    public class NetworkInfo
    {
        /// <summary>
        /// IsConnected is fixed at true in this stub, unlike Android, where it reflects the
        /// device's actual connection state.
        /// </summary>
        public bool IsConnected => true;
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1 }

    public class DisplayMetrics
    {
        /// <summary>
        /// Density is fixed at 1.5 in this stub, while Android reports the real screen's density.
        /// </summary>
        public float Density => 1.5f;
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) =>
            unit == ComplexUnitType.Dip ? value * metrics.Density : value;
    }
}

namespace Android.Media
{
    public enum RingtoneType { Notification = 2 }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/notification_sound");
    }
}

namespace Android.Locations
{
    public class LocationManager { }
}

namespace Java.Util
{
    public class Locale
    {
        public Locale(string language) { Language = language; }
        public string Language { get; }
        public static Locale Default { get; set; } = new Locale("en");
    }
}

namespace Android
{
    /// <summary>The framework's own resources.</summary>
    public class Resource
    {
        public class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}

namespace Android.Support.V4.App
{
    public class NotificationCompat
    {
        public class Builder
        {
            readonly Notification notification = new Notification();
            public Builder(Context context) { }
            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            /// <summary>
            /// The icon is ignored in this stub, whereas Android's builder sets it as the
            /// notification's small icon.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetSound(Android.Net.Uri sound) { notification.Sound = sound; return this; }
            public Notification Build() => notification;
        }
    }

    public class TaskStackBuilder
    {
        readonly Context context;
        Intent intent;
        TaskStackBuilder(Context context) { this.context = context; }
        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder(context);
        /// <summary>
        /// Each call replaces the stored intent, so only the last one survives, unlike Android's
        /// builder, which stacks every added intent into a back stack.
        /// </summary>
        public TaskStackBuilder AddNextIntent(Intent nextIntent) { intent = nextIntent; return this; }

        /// <summary>Opens the intent in a new task, as a notification does.</summary>
        public PendingIntent GetPendingIntent(int requestCode, int flags) =>
            new PendingIntent { Intent = intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask), Context = context };
    }
}
