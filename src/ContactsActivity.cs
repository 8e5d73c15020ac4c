/*
 * Shows the contacts page layout in a portrait-locked activity, keeping the shared application
 * object and creating a progress dialog each time the activity is created.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace InfosRadarsAndroid
{
    [Activity(Label = "Infos Radars", Theme = "@style/Theme.Common", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ContactsActivity : Activity
    {
        private MyApplication _myApplication;
        private ProgressDialog _progressDialog;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The cast requires the app's Application class to be MyApplication.
            _myApplication = (MyApplication)Application;
            _progressDialog = new ProgressDialog(this);

            SetContentView(Resource.Layout.contacts_page);
        }
    }
}
