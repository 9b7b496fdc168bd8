// Stand-in for Android.Net and Android.Net.Wifi of Mono.Android: the phone's Wi-Fi. The networks in range
// are given when the phone starts, the first being the one the phone is on.
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    public class Uri
    {
        readonly string uri;

        Uri(string uri) => this.uri = uri;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => uri;
    }

    public class NetworkInfo
    {
        public string ExtraInfo;
    }

    public class ConnectivityManager
    {
        // Off Wi-Fi the phone is on mobile data (ExtraInfo is then its APN), as the loopback servers stay reachable.
        public NetworkInfo ActiveNetworkInfo
        {
            // Never null here, unlike Android, which gives null when the phone has no network at
            // all.
            get
            {
                string ssid = Host.Wifi.ConnectionInfo.SSID;
                return new NetworkInfo { ExtraInfo = ssid == Wifi.WifiManager.UnknownSsid ? "internet" : ssid };
            }
        }
    }
}

namespace Android.Net.Wifi
{
    public class ScanResult
    {
        public string Ssid;
    }

    public class WifiConfiguration
    {
        public string Ssid;
        public string PreSharedKey;
        public int NetworkId = -1;
    }

    public class WifiInfo
    {
        public string SSID;
        public int NetworkId;
    }

    public class DhcpInfo
    {
        public int IpAddress;
    }

    public class WifiManager
    {
        internal const string UnknownSsid = "<unknown ssid>";
        readonly List<string> inRange;
        readonly List<WifiConfiguration> configured = new List<WifiConfiguration>();
        int connected = -1, nextId;
        bool enabled = true;

        public WifiManager(List<string> inRange)
        {
            this.inRange = inRange;
            if (inRange.Count > 0) connected = AddNetwork(new WifiConfiguration { Ssid = "\"" + inRange[0] + "\"" });
        }

        WifiConfiguration Current => configured.Find(c => c.NetworkId == connected);

        public WifiInfo ConnectionInfo
        {
            get { lock (this) return new WifiInfo { SSID = Current?.Ssid ?? UnknownSsid, NetworkId = Current?.NetworkId ?? -1 }; }
        }

        // 127.0.0.1 while connected, as an Android int address; 0 when not.
        public DhcpInfo DhcpInfo
        {
            get { lock (this) return new DhcpInfo { IpAddress = Current == null ? 0 : 0x0100007F }; }
        }

        public IList<WifiConfiguration> ConfiguredNetworks
        {
            get { lock (this) return configured.ToList(); }
        }

        public IList<ScanResult> ScanResults => inRange.Select(ssid => new ScanResult { Ssid = ssid }).ToList();

        public bool StartScan() => true;

        public bool SetWifiEnabled(bool enabled)
        {
            lock (this)
            {
                this.enabled = enabled;
                if (!enabled) connected = -1;
            }
            return true;
        }

        public int AddNetwork(WifiConfiguration config)
        {
            lock (this)
            {
                config.NetworkId = nextId++;
                configured.Add(config);
                return config.NetworkId;
            }
        }

        public int UpdateNetwork(WifiConfiguration config)
        {
            // Matches the very object, not its NetworkId: a new WifiConfiguration with a saved
            // network's id gives -1 here and no change is stored, while Android updates that
            // network.
            lock (this) return configured.Contains(config) ? config.NetworkId : -1;
        }

        public bool RemoveNetwork(int netId)
        {
            lock (this)
            {
                if (connected == netId) connected = -1;
                return configured.RemoveAll(c => c.NetworkId == netId) > 0;
            }
        }

        public bool SaveConfiguration() => true;

        // Joins that network when Wi-Fi is on and its SSID is in range.
        public bool EnableNetwork(int netId, bool attemptConnect)
        {
            lock (this)
            {
                var config = configured.Find(c => c.NetworkId == netId);
                // The PreSharedKey is never checked here, so any password joins a network in
                // range.
                if (config == null || !enabled || !inRange.Contains(config.Ssid.Trim('"'))) return false;
                if (attemptConnect) connected = netId;
                return true;
            }
        }

        public bool DisableNetwork(int netId)
        {
            lock (this)
            {
                if (connected == netId) connected = -1;
                return configured.Exists(c => c.NetworkId == netId);
            }
        }

        public bool Disconnect()
        {
            lock (this) connected = -1;
            return true;
        }

        public bool Reconnect() => true;
    }
}

namespace Android.Text.Format
{
    public static class Formatter
    {
        public static string FormatIpAddress(int ipv4Address) => string.Join(".", System.BitConverter.GetBytes(ipv4Address));
    }
}
