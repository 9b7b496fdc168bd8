/*
 * Entry activity: it starts Mobile Center analytics and crash reporting, shows the app version and
 * fills the email and password fields from private preferences. When both values are stored, it
 * logs in automatically on a worker thread. A non-empty token from the login manager is stored
 * with the email in the shared token holder, the credentials are saved and ScanActivity opens. An
 * empty token or an exception shows a toast instead.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using System;
using System.Threading;
using Microsoft.Azure.Mobile;

namespace DradaRa.Droid.Resources.Activities
{
    [Activity(Label = "Smart House Cloud",
   MainLauncher = true,
   Icon = "@drawable/icon",
   Theme = "@android:style/Theme.Holo.Light",
   WindowSoftInputMode = SoftInput.AdjustPan)]
    public class LoginActivity : Activity
    {
        /// <summary>
        /// Assigned only on the automatic login path.
        /// </summary>
        TextView info;

        protected override void OnCreate(Bundle bundle)
        {
            Microsoft.Azure.Mobile.MobileCenter.Start("YOUR_APP_SECRET",
            typeof(Microsoft.Azure.Mobile.Analytics.Analytics),
            typeof(Microsoft.Azure.Mobile.Crashes.Crashes));
            RequestWindowFeature(WindowFeatures.NoTitle);
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.login);
            Context context = ApplicationContext;
            // Shows the package version name with a "v" prefix.
            string appVersion = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
            FindViewById<TextView>(Resource.Id.textView4).Text = "v" + appVersion;
            FindViewById<Button>(Resource.Id.button1).Click += (o, af) =>
            {

                Thread thread = new Thread(() =>
                {
                    LoginButton_Click();
                });
                thread.Start();

            };
            // These fields are filled from preferences before the automatic login reads them on
            // its thread.
            var email = FindViewById<EditText>(Resource.Id.editText1);
            var e = GetString(Application, "userEmail");
            if (!string.IsNullOrEmpty(e))
            {
                email.Text = e;
            }
            var password = FindViewById<EditText>(Resource.Id.editText2);
            var p = GetString(Application, "pass");
            if (!string.IsNullOrEmpty(p))
            {
                password.Text = p;
            }
            // Automatic login needs both values; Logout blanks both, which prevents it.
            if (!string.IsNullOrEmpty(p) && !string.IsNullOrEmpty(e))
            {

                info = FindViewById<TextView>(Resource.Id.textView3);
                info.Text = "Automatic login with stored account";

                Thread thread = new Thread(() =>
                {
                    LoginButton_Click();
                });
                thread.Start();


            }
            FindViewById<Button>(Resource.Id.button2).Click += (o, af) =>
            {
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://www.devicehub.example/Account/Register")));
            };


        }


        /// <summary>
        /// Runs on a worker thread, so toasts go through RunOnUiThread, while StartActivity and
        /// Finish are called directly from that thread.
        /// </summary>
        private void LoginButton_Click()
        {
            var email = FindViewById<EditText>(Resource.Id.editText1);
            var password = FindViewById<EditText>(Resource.Id.editText2);
            string token = "";
            try
            {
                token = SiteManagement.LoginManager.Login(email.Text, password.Text);
                // Only a non-empty token counts as success, and only then are the credentials
                // saved and the token made shared.
                if (token != "")
                {
                    SaveString(Application, "userEmail", email.Text);
                    SaveString(Application, "pass", password.Text);
                    SiteManagement.Token.token = token;
                    SiteManagement.Token.email = email.Text;
                    StartActivity(typeof(ScanActivity));
                    Finish();
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, "Login failed", ToastLength.Short).Show();
                    });
                }
            }
            catch (Exception e)
            {
                RunOnUiThread(() =>
                {
                    Toast.MakeText(this, "Communication error.", ToastLength.Short).Show();
                });
            }
        }

        /// <summary>
        /// Uses the same preference file as DevicesActivity, so its Logout values make these reads
        /// return empty strings.
        /// </summary>
        public string GetString(Application application, string key)
        {
            return Application.Context.GetSharedPreferences(application.PackageName, FileCreationMode.Private).GetString(key, string.Empty);
        }

        public void SaveString(Application application, string key, string value)
        {
            var edit = Application.Context.GetSharedPreferences(application.PackageName, FileCreationMode.Private).Edit();
            edit.PutString(key, value);
            edit.Commit();
        }
    }
}
