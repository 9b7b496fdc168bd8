using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.Widget;
using DradaRa.Droid.Resources.Activities;
using DradaRa.SiteManagement;
using Stubs;
using TALLEVIO.Database.Models.DeviceNs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DradaRa.Tests
{
    // Each test starts the phone stand-in anew and uses the app as a person would, with the home-cloud and
    // device stand-ins on loopback.
    public class PhoneTests
    {
        /// <summary>
        /// The scan counts each in-range entry with this SSID as a device, so listing it twice
        /// gives "TALLEVIO device number: 2".
        /// </summary>
        const string Hotspot = "TALLEVIO-HOTSPOT";
        /// <summary>
        /// Created once and shared by every test in the class, so its stored devices accumulate
        /// across tests; tests use separate accounts to keep their records apart.
        /// </summary>
        static readonly HomeCloudServer cloud;
        /// <summary>
        /// Its waiting-device list is also shared; StartRegistration clears and refills it before
        /// each registration test.
        /// </summary>
        static readonly DeviceServer devices;

        static PhoneTests()
        {
            ThreadPool.SetMinThreads(64, 64);
            int cloudPort = FreePort(), devicePort = FreePort();
            Address.server = "http://127.0.0.1:" + cloudPort;
            Address.device = "http://127.0.0.1:" + devicePort;
            // All four accounts share one password; each account is used by different tests, so
            // cloud-side device records from one test do not show up in another's assertions.
            cloud = new HomeCloudServer(cloudPort, new Dictionary<string, string>
            {
                ["anna@home.example"] = "secret", ["ben@home.example"] = "secret", ["carol@home.example"] = "secret", ["dan@home.example"] = "secret"
            });
            devices = new DeviceServer(devicePort);
        }

        /// <summary>
        /// Binding port 0 makes the OS choose an unused loopback port; the listener is stopped
        /// right away so a server can bind that port next.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A new GUID-named directory gives the phone no stored account; passing the same directory
        /// to a later Start keeps the stored sign-in.
        /// </summary>
        static string NewDir() => Path.Combine(Path.GetTempPath(), "dradara-phone-" + Guid.NewGuid().ToString("N"));

        static Phone Start(string dataDir, params string[] inRange)
        {
            // With no SSIDs given, the phone sees only "Home".
            var phone = new Phone(dataDir, inRange.Length > 0 ? inRange : new[] { "Home" });
            Host.Start(Phone.Launcher(typeof(LoginActivity).Assembly));
            return phone;
        }

        static Phone SignIn(string dataDir, string email, string password, params string[] inRange)
        {
            var phone = Start(dataDir, inRange);
            phone.Type("editText1", email);
            phone.Type("editText2", password);
            phone.Tap("button1");
            // Finishes on success, when exactly one non-login activity remains, or on failure,
            // when any toast has been shown.
            Until(() => (Host.Activities.Count == 1 && !(Host.Top is LoginActivity)) || Saw("Toast: "));
            return phone;
        }

        static Phone Scanned(params string[] inRange)
        {
            // Starts the scan screen directly, skipping sign-in, and returns once the scan has
            // moved on to the devices screen.
            var phone = new Phone(NewDir(), inRange);
            Host.Start(typeof(ScanActivity));
            Until(() => Host.Top is DevicesActivity);
            return phone;
        }

        static void Until(Func<bool> condition, int seconds = 40)
        {
            // The condition is polled every 100 ms; with the default 40 s that is about 400 checks
            // before the assertion fails with "timed out".
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(100);
            }
        }

        static bool Saw(string text)
        {
            // Matches by prefix against everything recorded, such as "Toast: …", "Browser: …",
            // "Notification 0: …" or "textView2: …"; the lock stops UI work from adding entries
            // while the list is enumerated.
            lock (Host.Ui) return Host.Shown.Any(s => s.StartsWith(text));
        }

        static string Text(Phone phone, string id) => ((TextView)phone.View(id)).Text;

        [Fact]
        public void LoginScreenShowsVersionAndCreateAccountOpensRegisterPage()
        {
            var phone = Start(NewDir());
            Assert.Equal("v1.0", Text(phone, "textView4"));
            phone.Tap("button2");
            Assert.True(Saw("Browser: https://www.devicehub.example/Account/Register"));
        }

        [Fact]
        public void ScanShowsHotspotCountWifiListAndSavedWifi()
        {
            var phone = new Phone(NewDir(), "Home", Hotspot, Hotspot, "Neighbour");
            var preferences = Android.App.Application.Context.GetSharedPreferences("dradara.droid", Android.Content.FileCreationMode.Private);
            // The saved wifi name and password should preselect "Neighbour" in the spinner and
            // prefill its password.
            preferences.Edit().PutString("wifiName", "Neighbour").PutString("wifiPass", "neighbourpass").Commit();
            Host.Start(typeof(ScanActivity));
            // The null-conditional covers the time before the scan screen has created its progress
            // bar.
            Until(() => ((ProgressBar)phone.View("progressBar1"))?.Progress > 0);
            Until(() => Host.Top is DevicesActivity);
            Assert.Equal("TALLEVIO device number: 2", Text(phone, "textView5"));
            var spinner = (Spinner)phone.View("spinner1");
            // Every in-range SSID is listed in scan order, with the duplicate hotspot kept.
            Assert.Equal(new[] { "Home", Hotspot, Hotspot, "Neighbour" }, spinner.Adapter.Items.Cast<string>());
            Assert.Equal("Neighbour", spinner.SelectedItem);
            Assert.Equal("neighbourpass", Text(phone, "editText1"));
        }

        [Fact]
        public void NextWithoutDeviceOpensNotFoundScreenWhoseButtonOpensShop()
        {
            // With no hotspot in range the count is 0, and Next leads to the not-found screen,
            // whose own button2 opens the shop.
            var phone = Scanned("Home", "Neighbour");
            Assert.Equal("TALLEVIO device number: 0", Text(phone, "textView5"));
            phone.Tap("button2");
            Assert.IsType<DeviceNotFoundActivity>(Host.Top);
            phone.Tap("button2");
            Assert.True(Saw("Browser: https://www.devicehub.example/shop"));
        }

        [Fact]
        public void CancelScansAgain()
        {
            var phone = Scanned("Home", Hotspot);
            phone.Tap("button3");
            Assert.IsType<ScanActivity>(Assert.Single(Host.Activities));
        }

        [Fact]
        public void WebsiteButtonOpensWebsite()
        {
            Scanned("Home").Tap("button4");
            Assert.True(Saw("Browser: https://www.devicehub.example"));
        }

        [Fact]
        public void SignInWithKnownAccountOpensScanScreen()
        {
            SignIn(NewDir(), "anna@home.example", "secret");
            Assert.IsType<ScanActivity>(Assert.Single(Host.Activities));
        }

        [Fact]
        public void WrongPasswordToastsLoginFailed()
        {
            SignIn(NewDir(), "anna@home.example", "wrong");
            Assert.True(Saw("Toast: Login failed"));
            Assert.IsType<LoginActivity>(Host.Top);
        }

        [Fact]
        public void UnreachableServerToastsCommunicationErrorAndSilentServerLeavesScreenFree()
        {
            string server = Address.server;
            // This listener never accepts, so connections to it succeed at the TCP level but never
            // get an answer.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            // A port that was just freed has nothing listening, so the connection is refused and a
            // communication error is toasted.
            Address.server = "http://127.0.0.1:" + FreePort();
            try
            {
                SignIn(NewDir(), "anna@home.example", "secret");
                Assert.True(Saw("Toast: Communication error."));
                Address.server = "http://" + silent.LocalEndpoint;
                var phone = Start(NewDir());
                phone.Type("editText1", "anna@home.example");
                phone.Type("editText2", "secret");
                // The tap must return within 5 s even though the silent server never replies, so
                // the login request does not hold the caller.
                Assert.True(Task.Run(() => phone.Tap("button1")).Wait(5000));
            }
            finally
            {
                Address.server = server;
                silent.Stop();
            }
        }

        [Fact]
        public void StoredAccountSignsInAutomaticallyOnNextStart()
        {
            string dataDir = NewDir();
            SignIn(dataDir, "anna@home.example", "secret");
            TextView info;
            // Starting and reading textView3 under the Host.Ui lock captures the login screen's
            // view before the stored-account sign-in moves the app past it.
            lock (Host.Ui)
            {
                var phone = Start(dataDir);
                info = (TextView)phone.View("textView3");
            }
            Assert.Equal("Automatic login with stored account", info.Text);
            Until(() => Host.Top is ScanActivity);
        }

        [Fact]
        public void LogoutForgetsStoredAccount()
        {
            string dataDir = NewDir();
            var phone = SignIn(dataDir, "anna@home.example", "secret");
            Until(() => Host.Top is DevicesActivity);
            phone.Tap("button5");
            Assert.IsType<LoginActivity>(Assert.Single(Host.Activities));
            // Logging out clears the in-memory token as well as the stored account, so a restart
            // with the same directory shows empty fields.
            Assert.Equal("", Token.token);
            phone = Start(dataDir);
            Assert.Equal("", Text(phone, "textView3"));
            Assert.Equal("", Text(phone, "editText2"));
        }

        [Fact]
        public void ServerNotificationShowsOnDevicesScreenAndNoLongerAfterLogout()
        {
            var phone = SignIn(NewDir(), "ben@home.example", "secret");
            // Registration is done from the test with the token the sign-in left in Token, giving
            // the server a notification to report.
            var chipIds = DeviceManager.RegisterDevices(1);
            Assert.True(DeviceManager.FinalizeRegistration(new List<DeviceRegistrationResult> { new DeviceRegistrationResult { ChipId = chipIds[0], DeviceType = DeviceType.Relay } }));
            Until(() => Host.Top is DevicesActivity);
            var devicesShown = DateTime.Now;
            Until(() => Saw("Notification 0: 1 new device(s) registered"));
            phone.Tap("button5");
            // Signs in again outside the UI so the server can register two more devices for ben
            // after the app has logged out.
            LoginManager.Login("ben@home.example", "secret");
            chipIds = DeviceManager.RegisterDevices(2);
            Assert.True(DeviceManager.FinalizeRegistration(chipIds.Select(id => new DeviceRegistrationResult { ChipId = id }).ToList()));
            // The devices screen polls every 30 s: a poll after Log out would show the second notification.
            Thread.Sleep(devicesShown.AddSeconds(50) - DateTime.Now);
            // Over the 50 s wait, a devices-screen poll that was still running after Log out would
            // have recorded this second notification.
            Assert.False(Saw("Notification 0: 2 new device(s) registered"));
        }

        [Fact]
        public void ServerRefusesWrongOrEmptyPasswordOtherUsersTokenAndChipIdNeverGivenOut()
        {
            // A refused sign-in returns an empty string and a successful one returns a
            // 128-character token.
            Assert.Equal("", LoginManager.Login("anna@home.example", "wrong"));
            Assert.Equal("", LoginManager.Login("anna@home.example", ""));
            Assert.Equal(128, LoginManager.Login("anna@home.example", "secret").Length);
            // Anna's token is paired with ben's email, so the server gives out no chip IDs.
            Token.email = "ben@home.example";
            Assert.Empty(DeviceManager.RegisterDevices(1));
            Token.email = "anna@home.example";
            Assert.False(DeviceManager.FinalizeRegistration(new List<DeviceRegistrationResult> { new DeviceRegistrationResult { ChipId = "never-given-out" } }));
        }

        [Fact]
        public void NextOffWifiReportsNoWifiAndLeavesScreenFree()
        {
            var phone = Scanned("Home", Hotspot);
            // With wifi gone, Next must return within 5 s and report the missing connection on the
            // status line.
            Host.Wifi.Disconnect();
            Assert.True(Task.Run(() => phone.Tap("button2")).Wait(5000));
            Until(() => Saw("textView2: No wifi connection"));
        }

        static Phone StartRegistration(string email, params WaitingDevice[] waiting)
        {
            devices.Devices.Clear();
            devices.Devices.AddRange(waiting);
            var phone = SignIn(NewDir(), email, "secret", "Home", Hotspot, Hotspot, "Neighbour");
            Until(() => Host.Top is DevicesActivity);
            // "Home" and "homepass" are the wifi and password every device should receive.
            phone.Pick("spinner1", "Home");
            phone.Type("editText1", "homepass");
            phone.Tap("button2");
            return phone;
        }

        [Fact]
        public void RegistersEachDeviceWithHomeWifiAndChipIdFromServer()
        {
            StartRegistration("carol@home.example",
                new WaitingDevice { Type = "Power", Sees = new List<string> { "Home", "Neighbour" } },
                new WaitingDevice { Type = "Sensor", Sees = new List<string> { "Home" } });
            // Registration visits each device in turn, so up to 60 s is allowed before the status
            // line must show both devices registered.
            Until(() => Saw("textView2: Devices: 2 Registered:2 Wifi error:0"), 60);
            Assert.All(devices.Devices, d => Assert.Equal(("Home", "homepass"), (d.Ssid, d.Password)));
            var held = cloud.Devices.Where(d => d.Email == "carol@home.example").Select(d => d.Device).ToList();
            // The chip IDs the cloud holds for carol match, in the same order, those delivered to
            // the devices, and the two are distinct.
            Assert.Equal(devices.Devices.Select(d => d.ChipId), held.Select(d => d.ChipId));
            Assert.Equal(2, held.Select(d => d.ChipId).Distinct().Count());
            Assert.Equal(new[] { DeviceType.Power, DeviceType.Sensor }, held.Select(d => d.DeviceType));
            Assert.Equal("\"Home\"", Host.Wifi.ConnectionInfo.SSID);
        }

        [Fact]
        public void DeviceNotSeeingChosenWifiIsSkippedAndRegisteredDeviceGetsWifiOnly()
        {
            StartRegistration("dan@home.example",
                new WaitingDevice { Type = "Power", Registered = true, Sees = new List<string> { "Home" } },
                new WaitingDevice { Type = "Sensor", Sees = new List<string> { "Neighbour" } });
            Until(() => Saw("textView2: Devices: 2 Registered:0 Wifi error:1"), 60);
            // An already registered device still gets the wifi settings but no chip ID, and it
            // does not add to the Registered count.
            Assert.Equal(("Home", "homepass", null), (devices.Devices[0].Ssid, devices.Devices[0].Password, devices.Devices[0].ChipId));
            // The sensor sees only "Neighbour", so it gets no wifi, and it is counted once under
            // Wifi error.
            Assert.Null(devices.Devices[1].Ssid);
            Assert.DoesNotContain(cloud.Devices, d => d.Email == "dan@home.example");
            Assert.Equal("\"Home\"", Host.Wifi.ConnectionInfo.SSID);
        }
    }
}
