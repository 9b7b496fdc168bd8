/*
 * Registers nearby devices that expose a setup hotspot. OnCreate counts scanned SSIDs that begin
 * with the hotspot prefix, and Next runs Start_Click on a worker thread. Start_Click checks the
 * server, remembers the phone's current network and requests one new chip id per counted hotspot.
 * For each matching SSID it connects, reads the device page and pushes the chosen network
 * credentials, adding a chip id when the device is unregistered. It then removes the hotspot
 * configuration, loops until the original network is back and reports the results. Meanwhile two
 * pool threads poll and post server notifications until OnDestroy sets destroyed.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DradaRa.Droid;
using System.Threading;
using Android.Net.Wifi;
using Android.Text.Format;
using Android.Net;
using TALLEVIO.Database.Models.DeviceNs;
using TALLEVIO.Models.UserNs;

namespace DradaRa.Droid.Resources.Activities
{
    [Activity(Label = "Device registration",
   MainLauncher = false,
   Icon = "@drawable/icon",
   Theme = "@android:style/Theme.Holo.Light",
   WindowSoftInputMode = SoftInput.AdjustPan)]
    public class DevicesActivity : Activity
    {
        ProgressBar progressBar;
        TextView info;
        EditText wifiPass;
        string wifiName;
        Spinner wifiSpinner;
        List<string> registeredChipIds;
        /// <summary>
        /// Network id of the hotspot configuration. CreateHcHotspotWifiSettings sets it,
        /// ConnectToHotSpot enables it, and DeleteHcHotspotWifiSettings removes it.
        /// </summary>
        int hc_hotspot_netId;
        /// <summary>
        /// Network id the phone was on when StoreOriginalWifi succeeded. The restore loop in
        /// Start_Click waits until this id is active again.
        /// </summary>
        int originalWifi_netId;
        List<KeyValuePair<string, string>> chipAndDeviceType;
        /// <summary>
        /// Counted once in OnCreate from the scan list. It sizes the chip id request and decides
        /// between running registration and opening DeviceNotFoundActivity.
        /// </summary>
        int hcHotspotCount;
        /// <summary>
        /// This counter and notfoundWifiCount are reset at the start of each Start_Click run and
        /// shown in the final status line.
        /// </summary>
        int registeredCount;
        int notfoundWifiCount;
        ConnectivityManager connectivityManager;
        WifiManager wifiManager;
        /// <summary>
        /// Written by RefreshNotification and read by ShowNotification on different pool threads;
        /// each poll replaces the whole list reference.
        /// </summary>
        List<TALLEVIO.Models.UserNs.Notification> notifications;
        /// <summary>
        /// Set only in OnDestroy. Both notification loops test it once per pass, so they stop
        /// within one sleep period of the activity being destroyed.
        /// </summary>
        bool destroyed;

        /// <summary>
        /// Runs on a pool thread. Every 5 s it posts each polled notification in turn, 5 s apart,
        /// with the message as title and the time as text. Every post uses id 0, so each one
        /// replaces the previous notification instead of stacking. With three notifications one
        /// pass takes 3×5 s + 5 s = 20 s. The same list is shown again on each pass until
        /// RefreshNotification swaps it.
        /// </summary>
        public void ShowNotification()
        {
            while (!destroyed)
            {
                if (notifications != null && notifications.Any())
                {
                    // foreach reads the field once, so a refresh during the loop swaps the
                    // reference without affecting the list being enumerated.
                    foreach (TALLEVIO.Models.UserNs.Notification nf in notifications)
                    {
                        Android.App.Notification notification = new Android.App.Notification.Builder(this)
                            .SetContentTitle(nf.Message)
                            .SetContentText(nf.Time)
                            .SetSmallIcon(Resource.Drawable.white_256).Build();
                        ((NotificationManager)GetSystemService(Context.NotificationService)).Notify(0, notification);
                        Thread.Sleep(5000);
                    }
                }
                Thread.Sleep(5000);
            }

        }

        /// <summary>
        /// Polls the server every 30 s and replaces the shared list. The first call happens
        /// immediately, and ShowNotification sees nothing until it returns.
        /// </summary>
        public void RefreshNotification()
        {
            while (!destroyed)
            {
                notifications = SiteManagement.DeviceManager.GetNotifications();
                Thread.Sleep(30000);
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SaveString(Application, "SHCREG", "NOT_WORKING");

            // Both loops are queued before the layout is set up and run for the activity's
            // lifetime, ending only through the destroyed flag.
            ThreadPool.QueueUserWorkItem(o =>
            {
                ShowNotification();

            });
            ThreadPool.QueueUserWorkItem(o =>
            {
                RefreshNotification();
            });

            RequestWindowFeature(WindowFeatures.NoTitle);
            base.OnCreate(savedInstanceState);
            // These managers must be obtained before Start_Click, which uses both from worker
            // threads.
            connectivityManager = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
            wifiManager = (WifiManager)GetSystemService(Context.WifiService);
            SetContentView(Resource.Layout.Devices);
            progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar1);
            info = FindViewById<TextView>(Resource.Id.textView2);
            // Example: a scan list of Home plus two SSIDs that begin with the hotspot prefix gives
            // a count of 2. The literal here is the same text as hc_hotspot_ssid.
            foreach (var wif in WifiList.wifilist)
            {
                if (wif.StartsWith("TALLEVIO-HOTSPOT"))
                {
                    hcHotspotCount++;
                }
            }
            FindViewById<TextView>(Resource.Id.textView5).Text = "TALLEVIO device number: " + hcHotspotCount;
            SetStatus("Device count: " + hcHotspotCount);
            var nextBtn = FindViewById<Button>(Resource.Id.button2);
            var cancelBtn = FindViewById<Button>(Resource.Id.button3);

            // button5 logs out, which also clears the stored credentials used for automatic login.
            FindViewById<Button>(Resource.Id.button5).Click += (o, af) =>
            {
                Logout();
            };

            // Registration runs on its own thread because Start_Click blocks on sleeps and network
            // waits. With zero hotspots the same button opens DeviceNotFoundActivity instead.
            nextBtn.Click += (o, af) =>
            {
                if (hcHotspotCount > 0)
                {
                    Thread thread = new Thread(() =>
                    {
                        Start_Click();
                    });
                    thread.Start();
                }
                if (hcHotspotCount == 0)
                {
                    StartActivity(typeof(DeviceNotFoundActivity));
                }
            };
            if (hcHotspotCount == 0)
            {
                // Only the background drawable is hidden. The button still takes clicks, which
                // lead to DeviceNotFoundActivity because the count is zero.
                nextBtn.Background.SetVisible(false, false);
            }
            // Cancel returns to ScanActivity for a new scan and finishes this activity;
            // ScanActivity then starts a fresh DevicesActivity with the new list.
            cancelBtn.Click += (o, af) =>
            {
                StartActivity(typeof(ScanActivity));
                Finish();
            };
            FindViewById<Button>(Resource.Id.button4).Click += (o, af) =>
            {
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://www.devicehub.example")));
            };

            // The spinner lists every scanned SSID, including the hotspot ones. It uses the custom
            // row layout when closed and the platform dropdown row when open.
            ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Resource.Layout.spinner_layout, WifiList.wifilist);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            wifiSpinner = FindViewById<Spinner>(Resource.Id.spinner1);
            wifiSpinner.Adapter = adapter;
            wifiPass = FindViewById<EditText>(Resource.Id.editText1);
            // Restores the network name and password that Start_Click saved on the previous run.
            wifiName = GetString(Application, "wifiName");
            if (wifiPass != null)
            {
                wifiPass.Text = GetString(Application, "wifiPass");
            }
            // If the saved name is not in this scan, IndexOf yields -1 and that value is passed to
            // SetSelection.
            wifiSpinner.SetSelection(WifiList.wifilist.IndexOf(wifiName));
            SetStatus("waiting...");
            SetPercentage(0);

        }

        /// <summary>
        /// Stops the two notification loops. The registration thread never checks destroyed and
        /// keeps running.
        /// </summary>
        protected override void OnDestroy()
        {
            destroyed = true;
            base.OnDestroy();
        }

        /// <summary>
        /// Resets the per-run counters, saves the chosen SSID and password, and returns early with
        /// a full bar if the server check fails or no Wi-Fi address appears. Otherwise it requests
        /// hcHotspotCount new chip ids and prepares the hotspot configuration. It then starts a
        /// second thread for the per-device work and returns as soon as that thread has started.
        /// </summary>
        private void Start_Click()
        {
            SetStatus("Starting..");
            registeredChipIds = new List<string>();
            chipAndDeviceType = new List<KeyValuePair<string, string>>();
            registeredCount = 0;
            notfoundWifiCount = 0;
            //OBTAIN SELECTED NETWORK SSID
            string selectedWifiName = (string)wifiSpinner.SelectedItem;
            string selectedWifiPass = wifiPass.Text;
            //SAVE SELECTED NETWORK SSID
            SaveString(Application, "wifiPass", selectedWifiPass);
            SaveString(Application, "wifiName", selectedWifiName);
            // wifiName changes only for a non-empty selection, so otherwise CheckDeviceWifiList
            // keeps matching the previously stored name.
            if (!string.IsNullOrEmpty(selectedWifiName))
            {
                wifiName = selectedWifiName;
            }

            //check communication
            if (!SiteManagement.LoginManager.CheckServer())
            {
                SetStatus("No internet connection");
                SetPercentage(100);
                return;
            }
            var originalWifis = connectivityManager.ActiveNetworkInfo.ExtraInfo;
            //GET CURENT NETWORK SETTINGS
            if (!StoreOriginalWifi())
            {
                SetStatus("No wifi connection");
                SetPercentage(100);
                return;
            }
            // Ids are used by position: the n-th hotspot visited takes newChipIds[n], and only
            // unregistered devices actually receive one.
            var newChipIds = SiteManagement.DeviceManager.RegisterDevices(hcHotspotCount);
            // This early return leaves the progress bar at its current value.
            if (newChipIds.Count == 0)
            {
                SetStatus("Error with new IDs");
                return;
            }
            // Collects one entry per unregistered device that was given a chip id, and is passed
            // to FinalizeRegistration after the network is restored.
            List<DeviceRegistrationResult> resultList = new List<DeviceRegistrationResult>();

            //CREATE SETTINGS FOR CONNECTING TO DEVICE

            CreateHcHotspotWifiSettings();
            Thread thread = new Thread(() =>
            {
                SetStatus("Searching TALLEVIO hotspot");
                if (hcHotspotCount > 0)
                {
                    int hotspotIndex = 0;

                    // Walks the same scan list with the same prefix used for counting, so it
                    // visits the hotspot entries that hcHotspotCount counted.
                    foreach (var wif in WifiList.wifilist)
                    {
                        if (wif.StartsWith(hc_hotspot_ssid))
                        {
                            ConnectToHotSpot();
                            //Get device wifi list
                            var page = GetWebServerPage();
                            //device has your wifi
                            bool yourWifiFound = CheckDeviceWifiList(page);
                            //device type
                            DeviceType dt = GetDeviceType(page);
                            // A device that cannot see the chosen network gets no settings and
                            // adds to notfoundWifiCount.
                            if (yourWifiFound)
                            {

                                //register chip
                                if (page.Contains("Registered: no"))
                                {
                                    string newChipId = newChipIds[hotspotIndex];
                                    // The entry is added and counted whatever SetWifiAndChipId
                                    // returns; only the status message depends on it.
                                    if (SetWifiAndChipId(selectedWifiName, selectedWifiPass, newChipId))
                                    {
                                        SetStatus("Device wifi/id settings saved");
                                    }
                                    resultList.Add(new DeviceRegistrationResult()
                                    {
                                        ChipId = newChipId,
                                        Delete = false,
                                        DeviceType = dt
                                    });
                                    registeredCount++;
                                }
                                else
                                {
                                    //only network settings
                                    string newChipId = newChipIds[hotspotIndex];
                                    // An exception while updating an already registered device
                                    // shows an error status, and the loop moves on to the next
                                    // hotspot.
                                    try
                                    {
                                        if (SetWifi(selectedWifiName, selectedWifiPass))
                                        {
                                            SetStatus("Device wifi settings saved");
                                        }

                                    }
                                    catch (Exception e)
                                    {

                                        SetStatus("Device ERROR");
                                    }

                                }
                            }
                            else
                            {
                                SetStatus("Device has not found your wifi");
                                notfoundWifiCount++;
                            }
                            // Advances for every hotspot visited, registered or not, which keeps
                            // chip ids aligned with positions in the scan list.
                            hotspotIndex++;
                        }
                    }
                }
                SetPercentage(50);
                SetStatus("Restore original wifi");
                //Delete created networksettings
                DeleteHcHotspotWifiSettings();
                Thread.Sleep(2000);
                bool connected = false;
                wifiManager.SetWifiEnabled(true);
                // No attempt limit: each pass re-enables Wi-Fi, switches back to
                // originalWifi_netId if another network is active and waits about 3 s. The loop
                // ends only when there is an address and the original id is current.
                while (!connected)
                {
                    //STARTS ORIGINAL WIFI NETWORK
                    wifiManager.SetWifiEnabled(true);
                    if (wifiManager.ConnectionInfo.NetworkId != originalWifi_netId)
                    {
                        wifiManager.Disconnect();
                        wifiManager.EnableNetwork(originalWifi_netId, true);
                        wifiManager.Reconnect();
                    }


                    Thread.Sleep(1000);
                    if (Formatter.FormatIpAddress(wifiManager.DhcpInfo.IpAddress) != "0.0.0.0")
                    {
                        if (wifiManager.ConnectionInfo.NetworkId == originalWifi_netId)
                        {
                            connected = true;

                        }
                    }
                    Thread.Sleep(2000);
                }

                // Runs only after the original network is active again.
                FinalizeRegistration(resultList);



                SetStatus("Devices: " + hcHotspotCount + " Registered:" + registeredCount + " Wifi error:" + notfoundWifiCount);
                SetPercentage(100);
            });
            thread.Start();
        }

        /// <summary>
        /// Takes the text after "devicetype=" up to the next double quote and compares it
        /// case-insensitively with the known DeviceType names, returning Unknown when none match.
        /// For a page with devicetype=relay" the substring is "relay", which upper-cases to RELAY
        /// and returns Relay.
        /// </summary>
        private DeviceType GetDeviceType(string page)
        {
            int startDevicetype = page.IndexOf("devicetype=");
            // "devicetype=" is 11 characters long. The quote search starts at offset 10, the '=',
            // and the start is then moved past the whole prefix.
            int endDevicetype = page.IndexOf("\"", startDevicetype + 10);
            startDevicetype += 11;
            var devicetypestr = page.Substring(startDevicetype, endDevicetype - startDevicetype);
            if (devicetypestr.ToUpper() == DeviceType.Power.ToString().ToUpper())
                return DeviceType.Power;
            if (devicetypestr.ToUpper() == DeviceType.Sensor.ToString().ToUpper())
                return DeviceType.Sensor;
            if (devicetypestr.ToUpper() == DeviceType.IR.ToString().ToUpper())
                return DeviceType.IR;
            if (devicetypestr.ToUpper() == DeviceType.RFControl.ToString().ToUpper())
                return DeviceType.RFControl;
            if (devicetypestr.ToUpper() == DeviceType.Meteo.ToString().ToUpper())
                return DeviceType.Meteo;
            if (devicetypestr.ToUpper() == DeviceType.Relay.ToString().ToUpper())
                return DeviceType.Relay;
            if (devicetypestr.ToUpper() == DeviceType.Message.ToString().ToUpper())
                return DeviceType.Message;
            return DeviceType.Unknown;
        }
        /// <summary>
        /// Sends the results to the server, retrying on false or on an exception. The loop runs for
        /// i = 0 through 5, so there are at most six attempts. Every attempt, including a
        /// successful one, is followed by a 1 s pause, and the status shows the outcome of the last
        /// attempt.
        /// </summary>
        private void FinalizeRegistration(List<DeviceRegistrationResult> result)
        {
            SetStatus("Configure devices...");
            Thread.Sleep(200);
            bool done = false;
            for (int i = 0; !done && i <= 5; i++)
            {
                try
                {
                    done = SiteManagement.DeviceManager.FinalizeRegistration(result);
                }
                catch (Exception e)
                {
                    SetStatus("Error");
                }
                if (done) SetStatus("Successfuly configured");
                if (!done) SetStatus("Configuration failed");
                Thread.Sleep(1000);
            }
        }
        /// <summary>
        /// These wrappers talk to whichever device hotspot is connected at the time. Start_Click
        /// calls ConnectToHotSpot before them for each device.
        /// </summary>
        private bool SetWifiAndChipId(string ssid, string pass, string chipId)
        {
            return SiteManagement.HardwareManager.SetWifiAndChipId(ssid, pass, chipId);
        }
        private bool SetWifi(string ssid, string pass)
        {
            return SiteManagement.HardwareManager.SetWifi(ssid, pass);
        }
        /// <summary>
        /// Reuses the first saved configuration whose SSID contains the hotspot prefix, or else
        /// adds one with a fixed pre-shared key. Either way, hc_hotspot_netId ends up pointing at
        /// it. SSID and key are wrapped in double quotes because WifiConfiguration expects quoted
        /// ASCII values.
        /// </summary>
        private void CreateHcHotspotWifiSettings()
        {
            bool found = false;
            WifiConfiguration wifilink = null;
            foreach (var item in wifiManager.ConfiguredNetworks)
            {

                if (item.Ssid.Contains(hc_hotspot_ssid))
                {
                    wifilink = item;
                    found = true;

                    hc_hotspot_netId = wifilink.NetworkId;
                    break;
                }
            }
            if (!found)
            {
                var pre_shared_key = "123456789";

                SetStatus("Selected:" + wifiSpinner.SelectedItem);



                WifiConfiguration config = new WifiConfiguration();
                config.Ssid = string.Format("\"{0}\"", hc_hotspot_ssid);
                config.PreSharedKey = string.Format("\"{0}\"", pre_shared_key);

                // AddNetwork returns the id that the later connect and delete steps use.
                hc_hotspot_netId = wifiManager.AddNetwork(config);
                wifiManager.SaveConfiguration();
                wifiManager.UpdateNetwork(config);
            }
        }





        /// <summary>
        /// Finds the configuration with hc_hotspot_netId, disconnects, turns Wi-Fi off, removes it
        /// and saves the configuration list. Only the first match is handled, and nothing happens
        /// if the id is no longer configured.
        /// </summary>
        private void DeleteHcHotspotWifiSettings()
        {

            foreach (var item in wifiManager.ConfiguredNetworks)
            {
                if (item.NetworkId == hc_hotspot_netId)
                {
                    wifiManager.Disconnect();
                    wifiManager.SetWifiEnabled(false);
                    wifiManager.RemoveNetwork(hc_hotspot_netId);
                    wifiManager.UpdateNetwork(item);
                    Thread.Sleep(500);
                    RunOnUiThread(() => { Thread.Sleep(500); });
                    wifiManager.SaveConfiguration();
                    break;
                }
            }
        }
        /// <summary>
        /// Turns Wi-Fi on and waits for a DHCP address, checking once per second. wait is compared
        /// before it is incremented, so the check at wait 10 fails after ten 1 s sleeps, about 10 s
        /// in all. On success it records the current network id so Start_Click can return to it.
        /// </summary>
        private bool StoreOriginalWifi()
        {
            SetStatus("Enabling WIFI");
            wifiManager.SetWifiEnabled(true);
            int wait = 0;
            while (Formatter.FormatIpAddress(wifiManager.DhcpInfo.IpAddress) == "0.0.0.0")
            {
                if (wait++ == 10) return false;
                Thread.Sleep(1000);
            }
            originalWifi_netId = wifiManager.ConnectionInfo.NetworkId;
            return true;
        }


        /// <summary>
        /// Blocks with no timeout until the current SSID contains the hotspot prefix and DHCP has
        /// assigned an address. On another network it disconnects, disables that network and
        /// enables the hotspot configuration with the others disabled. The 500 ms inner wait runs
        /// only while the SSID already matches; otherwise the outer loop pauses 2 s and checks
        /// again.
        /// </summary>
        private void ConnectToHotSpot()
        {
            SetStatus("Connecting to TALLEVIO device: ");

            bool connected = false;
            wifiManager.SetWifiEnabled(true);
            while (!connected)
            {
                wifiManager.SetWifiEnabled(true);
                if (wifiManager.ConnectionInfo.SSID.Contains(hc_hotspot_ssid))
                {
                    if (Formatter.FormatIpAddress(wifiManager.DhcpInfo.IpAddress) != "0.0.0.0")
                    {
                        SetStatus("Connected to HC device: ");
                        RunOnUiThread(() => { Thread.Sleep(500); });
                        return;
                    }
                }
                else
                {
                    wifiManager.Disconnect();
                    wifiManager.DisableNetwork(wifiManager.ConnectionInfo.NetworkId);
                    wifiManager.EnableNetwork(hc_hotspot_netId, true);
                    //waiting for rssi
                    bool exit = false;
                    while (!exit && wifiManager.ConnectionInfo.SSID.Contains(hc_hotspot_ssid))
                    {
                        if (Formatter.FormatIpAddress(wifiManager.DhcpInfo.IpAddress) != "0.0.0.0")
                        {
                            SetStatus("Connected to HC device: ");
                            RunOnUiThread(() => { Thread.Sleep(500); });
                            return;
                        }
                        Thread.Sleep(500);
                    }
                }
                Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// Returns whatever the first call to GetMainPage that does not throw gives back, since the
        /// return sits inside the try. Each exception triggers a reconnect to the hotspot and a new
        /// attempt, with no limit.
        /// </summary>
        public string GetWebServerPage()
        {
            string page = "";
            while (string.IsNullOrEmpty(page))
            {
                try
                {
                    SetStatus("Get device settings");
                    Thread.Sleep(200);
                    page = SiteManagement.HardwareManager.GetMainPage();
                    return page;
                }
                catch (Exception es)
                {
                    ConnectToHotSpot();
                }
            }
            return "error";
        }

        /// <summary>
        /// A plain substring test over the whole page, so a chosen name that appears inside another
        /// SSID or elsewhere in the page also counts as found.
        /// </summary>
        private bool CheckDeviceWifiList(string page)
        {
            if (page.Contains(wifiName))
            {
                SetStatus("Sending WIFI settings to device");
                return true;
            }
            else
            {
                SetStatus("Device is not found your wifi network: ");
                return false;
            }
        }

        /// <summary>
        /// Collects option values from the page. "&lt;option value=" is 14 characters, so adding 15
        /// also skips the opening quote, and the value ends at the closing quote-bracket. For
        /// &lt;option value="Home"&gt; it yields Home.
        /// </summary>
        private List<string> GetDeviceWifiList(string page)
        {
            int start = 0;
            List<string> devicewifis = new List<string>();
            while (start < page.Length)
            {
                int startSSID = page.IndexOf("<option value=", start);
                startSSID += 15;
                int endSSID = page.IndexOf("\">", startSSID);
                string ssid = page.Substring(startSSID, endSSID - startSSID);
                devicewifis.Add(ssid);
                start = endSSID;
            }
            return devicewifis;
        }
        /// <summary>
        /// A running counter that each SetStatus call bumps and shows on the bar. SetPercentage
        /// sets absolute values, so after SetPercentage(50) the next status moves the bar back to
        /// the counter.
        /// </summary>
        int progress = 1;
        /// <summary>
        /// Callable from worker threads because the view updates are posted with RunOnUiThread; the
        /// 10 ms sleep blocks the calling thread.
        /// </summary>
        void SetStatus(string message)
        {
            progress++;
            RunOnUiThread(() =>
            {
                info.Text = message;
                progressBar.Progress = progress;
            });
            Thread.Sleep(10);
        }

        void SetPercentage(int percentage)
        {
            RunOnUiThread(() =>
            {
                progressBar.Progress = percentage;
            });
        }

        /// <summary>
        /// Blanks the stored email and password so LoginActivity does not log in automatically,
        /// clears the shared token, then opens the login screen and finishes.
        /// </summary>
        void Logout()
        {
            SaveString(Application, "userEmail", "");
            SaveString(Application, "pass", "");
            SiteManagement.Token.token = "";
            SiteManagement.Token.email = "";
            StartActivity(typeof(LoginActivity));
            Finish();
        }

        /// <summary>
        /// Reads from the private preference file named after the package, the same file
        /// LoginActivity uses, and returns an empty string for a missing key.
        /// </summary>
        public string GetString(Application application, string key)
        {
            return Application.Context.GetSharedPreferences(application.PackageName, FileCreationMode.Private).GetString(key, string.Empty);
        }

        /// <summary>
        /// Commit writes synchronously, so a value saved here is visible as soon as the call
        /// returns.
        /// </summary>
        public void SaveString(Application application, string key, string value)
        {
            var edit = Application.Context.GetSharedPreferences(application.PackageName, FileCreationMode.Private).Edit();
            edit.PutString(key, value);
            edit.Commit();
        }

        /// <summary>
        /// Field initializers run before OnCreate, so the prefix is set before anything uses it.
        /// Scan entries are matched with StartsWith, while saved configurations and the current
        /// connection are matched with Contains.
        /// </summary>
        string hc_hotspot_ssid = "TALLEVIO-HOTSPOT";
    }
}
