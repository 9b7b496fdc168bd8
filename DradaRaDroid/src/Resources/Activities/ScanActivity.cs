/*
 * Scans nearby Wi-Fi networks, stores their SSIDs in the static WifiList.wifilist, then opens
 * DevicesActivity and finishes. Two threads run side by side: one starts a scan, waits searchTime
 * and reads the results, while the other fills the progress bar in ten steps over the same time.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Net.Wifi;

namespace DradaRa.Droid.Resources.Activities
{
    [Activity(Label = "Scan devices",
    MainLauncher = false,
    Icon = "@drawable/icon",
    Theme = "@android:style/Theme.Holo.Light",
    WindowSoftInputMode = SoftInput.AdjustPan)]
    public class ScanActivity : Activity
    {
        WifiManager wifiManager;
        ProgressBar progressBar;
        /// <summary>
        /// Milliseconds, used both as the scan wait and as the total progress bar duration.
        /// </summary>
        int searchTime = 10000;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            RequestWindowFeature(WindowFeatures.NoTitle);
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ScanLayout);
            wifiManager = (WifiManager)GetSystemService(Context.WifiService);
            wifiManager.SetWifiEnabled(true);
            progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar1);
            DoSearch();
        }

        private void DoSearch()
        {
            Thread thread = new Thread(() =>
            {
                //Get wifi networks
                WifiList.wifilist = GetWifiNetworks();
                // WifiList must be assigned before this call, because DevicesActivity.OnCreate
                // counts hotspots from it.
                StartActivity(typeof(DevicesActivity));
                Finish();
            });
            thread.Start();
            Thread thread2 = new Thread(() =>
            {
                StartProgressbar(searchTime);
            });
            thread2.Start();
        }

        private void StartProgressbar(int time)
        {
            // With searchTime 10000 each step sleeps 1000 ms and sets the bar to 10, 20, and so on
            // up to 100.
            for (int i = 1; i < 11; i++)
            {
                Thread.Sleep(time / 10);
                progressBar.Progress = i * 10;
            }
        }

        List<string> GetWifiNetworks()
        {
            List<string> wifilist = new List<string>();
            // Results are read after a fixed wait, not on a scan-complete event, and every SSID
            // reported by ScanResults is added as is.
            wifiManager.StartScan();
            Thread.Sleep(searchTime);
            foreach (ScanResult network in wifiManager.ScanResults)
            {
                wifilist.Add(network.Ssid);
            }
            return wifilist;
        }
    }
}
