// Stand-in for Android.Content of Mono.Android: the app's context, its shared preferences (a file of the
// phone, so they last from one start to the next), intents and the package's manifest data.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Net;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    public class Context
    {
        public const string WifiService = "wifi";
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";
        internal readonly int run = Host.Run;

        public Context ApplicationContext => Host.App;

        public string PackageName => Host.Manifest("package");

        public PackageManager PackageManager => new PackageManager();

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) =>
            new SharedPreferences(Path.Combine(Host.DataDir, name + ".json"));

        /// <summary>
        /// Any name other than wifi or connectivity gives a NotificationManager here; Android gives
        /// null for a name that is no system service.
        /// </summary>
        public object GetSystemService(string name) => name switch
        {
            WifiService => Host.Wifi,
            ConnectivityService => new ConnectivityManager(),
            _ => new NotificationManager { context = this }
        };
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public string Action;
        public Uri Data;

        public Intent(string action, Uri uri)
        {
            Action = action;
            Data = uri;
        }
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string file;
        readonly Dictionary<string, string> edits = new Dictionary<string, string>();

        public SharedPreferences(string file) => this.file = file;

        Dictionary<string, string> Stored() => File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
            : new Dictionary<string, string>();

        public string GetString(string key, string defValue)
        {
            lock (Host.Ui) return Stored().TryGetValue(key, out var value) ? value : defValue;
        }

        public ISharedPreferencesEditor Edit() => new SharedPreferences(file);

        public ISharedPreferencesEditor PutString(string key, string value)
        {
            edits[key] = value;
            return this;
        }

        /// <summary>
        /// Always true here: a failed write throws instead, while Android gives false.
        /// </summary>
        public bool Commit()
        {
            lock (Host.Ui)
            {
                var stored = Stored();
                foreach (var edit in edits) stored[edit.Key] = edit.Value;
                File.WriteAllText(file, JsonSerializer.Serialize(stored));
            }
            return true;
        }
    }
}

namespace Android.Content.PM
{
    public class PackageInfo
    {
        public string VersionName;
    }

    public class PackageManager
    {
        /// <summary>
        /// Ignores both arguments and reads the manifest; Android throws for a package that is not
        /// installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) =>
            new PackageInfo { VersionName = Host.Manifest("versionName") };
    }
}
