/*
 * Builds and shows Android alert dialogs carrying the app icon. Alert reports the button the user
 * taps through a callback, with Ok or Canceled. Progress shows a plain titled message with no
 * buttons.
 */
using System;

using Android.App;
using Android.Content;

namespace InfosRadarsAndroid.Helpers
{
    public static class DialogHelper
    {
        public static void Alert(Context context, String title, String message, bool CancelButton, Action<Result> callback)
        {
            var builder = new AlertDialog.Builder(context);

            builder.SetTitle(title);
            builder.SetIcon(Resource.Drawable.icon);
            builder.SetMessage(message);

            builder.SetPositiveButton("Ok", (sender, e) => callback(Result.Ok));

            // The Cancel button is added only on request, so without it the callback can only
            // receive Result.Ok.
            if (CancelButton) builder.SetNegativeButton("Cancel", (sender, e) => callback(Result.Canceled));

            // Any exception from Show is swallowed, and the dialog then never appears. The
            // callback is never invoked, so callers waiting on it simply get no answer.
            try
            {
                builder.Show();
            }
            catch (Exception)
            {
            }
        }

        public static void Progress(Context context, String title, String message, bool CancelButton, Action<Result> callback)
        {
            var builder = new AlertDialog.Builder(context);

            builder.SetTitle(title);
            builder.SetMessage(message);
            builder.SetIcon(Resource.Drawable.icon);

            // This dialog has no buttons and is not returned, so the caller cannot dismiss it.
            builder.Show();
        }
    }
}
