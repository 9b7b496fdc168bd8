// Stand-in for the Android host itself (no Mono.Android here): the phone's activity stack, what it shows
// to the person, the files it keeps for the app and the Wi-Fi around it. The phone stand-in drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Net.Wifi;

namespace Android
{
    public static class Host
    {
        public static readonly object Ui = new object();
        public static readonly List<Activity> Activities = new List<Activity>();
        public static readonly List<string> Shown = new List<string>();
        static readonly Dictionary<int, string> notifications = new Dictionary<int, string>();
        public static Action<string> OnShow;
        public static Action OnChange;
        public static string DataDir;
        public static WifiManager Wifi;
        internal static Application App;
        internal static int Run;

        public static Activity Top { get { lock (Ui) return Activities.LastOrDefault(); } }

        // A new start of the phone: what the last start left running is no longer shown.
        public static void Reset(string dataDir, IEnumerable<string> networksInRange)
        {
            lock (Ui)
            {
                Run++;
                Activities.Clear();
                Shown.Clear();
                notifications.Clear();
                DataDir = dataDir;
                Wifi = new WifiManager(networksInRange.ToList());
                App = new Application();
            }
            Directory.CreateDirectory(dataDir);
        }

        public static void Start(Type activityType, Context from = null)
        {
            lock (Ui)
            {
                if (from != null && from.run != Run) return;
                var activity = (Activity)Activator.CreateInstance(activityType);
                Activities.Add(activity);
                activity.Launch();
            }
            OnChange?.Invoke();
        }

        internal static void Show(Context from, string what, int? notificationId = null)
        {
            lock (Ui)
            {
                if (from.run != Run) return;
                if (notificationId is int id)
                {
                    if (notifications.TryGetValue(id, out var shown) && shown == what) return;
                    notifications[id] = what;
                }
                Shown.Add(what);
            }
            OnShow?.Invoke(what);
        }

        internal static string Manifest(string attribute) =>
            XElement.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml"))
                .Attributes().First(a => a.Name.LocalName == attribute).Value;
    }

    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Does nothing in this stub; in Mono.Android it updates the app's Resource id values.
        /// </summary>
        public static void UpdateIdValues() { }
    }
}

namespace Android.OS
{
    public class Bundle { }
}
