/*
 * Receives Google Cloud Messaging broadcasts and passes each one to an IntentService while a
 * partial wake lock keeps the device awake. The receiver only forwards the intent. For a
 * registration, the service stores the new registration id on MyApplication, saves it to
 * preferences and sends it with SaveToken; for a message, it posts a notification that opens
 * SplashActivity. A single static wake lock is shared by both steps: RunIntentInService acquires
 * it before starting the service, and OnHandleIntent releases it in finally after each intent.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Net;
using Android.Graphics;
using Android.Media;
using Android.Support.V4.App;

using Newtonsoft.Json;

using InfosRadarsAndroid.Models;

namespace InfosRadarsAndroid
{
	/*
	//Add the Broadcast Receiver to the activity. Notice that WAKE_LOCK permission is used to  
	//ensure the device wakes up when it receives a message.
	*/
	[BroadcastReceiver (Permission="com.google.android.c2dm.permission.SEND")]
	[IntentFilter (new string[]{"com.google.android.c2dm.intent.RECEIVE"}, Categories=new string[]{"be.zenvitra.InfosRadars"})]
	[IntentFilter (new string[]{"com.google.android.c2dm.intent.REGISTRATION"}, Categories=new string[]{"be.zenvitra.InfosRadars"})]
	[IntentFilter (new string[]{"com.google.android.gcm.intent.RETRY"}, Categories=new string[]{"be.zenvitra.InfosRadars"})]
	public class MyGCMBroadcastReceiver : BroadcastReceiver
	{
		private const string TAG = "PushHandlerBroadcastReceiver";
		// Forwards the intent unchanged and reports Result.Ok to the broadcast sender; the
		// receiver itself does no other work.
		public override void OnReceive (Context context, Intent intent)
		{
			MyIntentService.RunIntentInService (context, intent);
			SetResult (Result.Ok, null, null);
		}
	}


	/*
	//Add Service that runs after receiving notification and launches the main application
	*/
	[Service]
	public class MyIntentService : IntentService
	{
		/// <summary>
		/// LOCK guards both the lazy creation of the shared wake lock and its release.
		/// </summary>
		private static readonly object LOCK = new object ();
		private static PowerManager.WakeLock sWakeLock;

		/// <summary>
		/// Each call adds one hold on the wake lock, which OnHandleIntent removes after handling
		/// the same intent.
		/// </summary>
		public static void RunIntentInService (Context context, Intent intent)
		{
			lock (LOCK)
			{
				// Created once, on the first message, and then reused for every later one.
				if (sWakeLock == null) 
				{
					var pm = PowerManager.FromContext (context);
					sWakeLock = pm.NewWakeLock (WakeLockFlags.Partial, "My WakeLock Tag");
				}
			}
			sWakeLock.Acquire ();
			// Redirects the received broadcast intent to the service while keeping its action and
			// extras, which OnHandleIntent reads.
			intent.SetClass (context, typeof (MyIntentService));
			context.StartService (intent);
		}
		
		protected override void OnHandleIntent(Intent intent)
		{
            try
            {
                // Actions that match neither branch, such as the retry action, do nothing but
                // still release the lock; a null action makes Equals throw, and finally still
                // releases the lock.
                var action = intent.Action;

                if (action.Equals("com.google.android.c2dm.intent.REGISTRATION"))
                {
                    var registrationId = intent.GetStringExtra("registration_id");
                    // An empty or missing id is ignored. Otherwise the id is kept in memory, saved
                    // under "Token" and sent with SaveToken, which does nothing while UniqueId is
                    // empty.
                    if (!string.IsNullOrEmpty(registrationId))
                    {
                        ((MyApplication)this.Application).Token = registrationId;
                        ((MyApplication)this.Application).SetPreference("Token", registrationId);
                        ((MyApplication)this.Application).SaveToken();
                    }

                }
                else if (action.Equals("com.google.android.c2dm.intent.RECEIVE"))
                {
                    // The bundle is empty, so tapping the notification starts SplashActivity with
                    // no extras.
                    var extras = new Bundle();
                    var notificationIntent = new Intent(this, typeof(SplashActivity));
                    notificationIntent.PutExtras(extras);

                    // TaskStackBuilder builds the back stack for SplashActivity; request code 0
                    // with UpdateCurrent makes each new notification reuse and update the same
                    // PendingIntent.
                    var stackBuilder = Android.Support.V4.App.TaskStackBuilder.Create(this);
                    stackBuilder.AddNextIntent(notificationIntent);
                    var pIntent = stackBuilder.GetPendingIntent(0, (int)PendingIntentFlags.UpdateCurrent);

                    var withSound = intent.GetStringExtra("withSound");
                    NotificationCompat.Builder builder;

                    // Only the exact string "true" adds the default notification sound; any other
                    // value, or a missing extra, gives a silent notification whose title and text
                    // still come from the "title" and "message" extras.
                    if (withSound != null && withSound == "true")
                    {
                        builder = new NotificationCompat.Builder(this)
                           .SetAutoCancel(true)
                           .SetContentTitle(intent.GetStringExtra("title"))
                           .SetContentIntent(pIntent)
                           .SetSmallIcon(Resource.Drawable.transparent_small_icon)
                           .SetContentText(intent.GetStringExtra("message"))
                           .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
                    }
                    else
                    {
                        builder = new NotificationCompat.Builder(this)
                          .SetAutoCancel(true)
                          .SetContentTitle(intent.GetStringExtra("title"))
                          .SetContentIntent(pIntent)
                          .SetSmallIcon(Resource.Drawable.transparent_small_icon)
                          .SetContentText(intent.GetStringExtra("message"));
                    }

                    var mNotificationManager = (NotificationManager)GetSystemService(NotificationService);
                    // Because the id is always 1, each new message replaces the notification still
                    // on screen instead of adding another.
                    mNotificationManager.Notify(1, builder.Build());
                }
			}
			finally
			{
				// Release the power lock, so phone can get back to sleep.
				// The lock is reference counted by default, so multiple 
				// messages are ok.
				lock (LOCK)
				{
					if (sWakeLock != null)
						sWakeLock.Release ();
				}
			}
		}
	}
}
