/*
 * Shows a portrait screen whose only content is the instructions text kept on the application
 * object. The text comes from MyApplication.Disclaimer, so if Disclaimer is still null when this
 * activity is created, reading Instructions throws.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Webkit;
using Android.Net;

using InfosRadarsAndroid.Models;

namespace InfosRadarsAndroid
{
    [Activity(Label = "Infos Radars", Theme = "@style/Theme.Common", ScreenOrientation = ScreenOrientation.Portrait)]
    public class InstructionsActivity : Activity
    {
        private MyApplication _myApplication;
        private ProgressDialog _progressDialog;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The cast works because MyApplication is the class marked with [Application], so
            // Android creates it as this process's Application.
            _myApplication = (MyApplication)this.Application;

            _progressDialog = new ProgressDialog(this);

            SetContentView(Resource.Layout.InstructionsLayout);

            var textViewInstructions = FindViewById<TextView>(Resource.Id.textViewInstructions);
            textViewInstructions.Text = _myApplication.Disclaimer.Instructions;
        }
    }
}
