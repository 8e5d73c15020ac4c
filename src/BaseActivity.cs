/*
 * Base for activities. After the framework's OnCreate, it caches the application object, creates a
 * progress dialog and, when a language code is stored, makes it the default locale and applies it
 * to the resources.
 */
using Android.App;
using Android.OS;
using Android.Content;

namespace InfosRadarsAndroid
{
	[Activity (Label = "My Activity")]			
	public class BaseActivity : Activity
	{
		protected MyApplication _myApplication = null;
		protected ProgressDialog _progressDialog;
		
		protected override void OnCreate (Bundle bundle)
		{
            // The base call comes first, before Application is read.
            base.OnCreate(bundle);

			this._myApplication = (MyApplication)this.Application;
			this._progressDialog = new ProgressDialog(this);

            // With no stored language, the device locale stays in effect.
            if (_myApplication.LangString != null)
            {
                var curLang = new Java.Util.Locale(_myApplication.LangString);
                Java.Util.Locale.Default = curLang;
                var configuration = new Android.Content.Res.Configuration();
                configuration.Locale = curLang;
                // Updating the configuration makes resource strings loaded later in this activity
                // use the chosen language.
                BaseContext.Resources.UpdateConfiguration(configuration, BaseContext.Resources.DisplayMetrics);
            }
		}
	}
}
