/*
 * Shows a screen for when the scan found no device hotspots. Its only action is on the second
 * button, which opens an external shop page in the browser through a view intent.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using DradaRa.Droid;
using Android.Text;

namespace DradaRa.Droid.Resources.Activities
{
    [Activity(Label = "Shop",
   MainLauncher = false,
   Icon = "@drawable/icon",
   Theme = "@android:style/Theme.Holo.Light",
   WindowSoftInputMode = SoftInput.AdjustPan)]
    public class DeviceNotFoundActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            RequestWindowFeature(WindowFeatures.NoTitle);
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DeviceNotFound);
            // DevicesActivity opens this screen from its Next button when it counted no hotspots.
            FindViewById<Button>(Resource.Id.button2).Click += (o, af) =>
            {
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://www.devicehub.example/shop")));
            };

        }
    }

}
