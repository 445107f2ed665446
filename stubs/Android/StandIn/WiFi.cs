// Stand-in for the phone's Wi-Fi radio: on/off, the access points in range, the configured
// networks (ids from 0, as on Android) and the connected one. Scans and connection changes
// are delivered as broadcasts to the receivers the app registered.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Net.Wifi;

namespace StandIn
{
    public static class WiFi
    {
        public const string ScanResultsAction = "android.net.wifi.SCAN_RESULTS";
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        static int _nextNetworkId;

        public static bool Enabled { get; private set; } = true;
        public static List<ScanResult> InRange { get; } = new List<ScanResult>();
        public static List<WifiConfiguration> Configured { get; } = new List<WifiConfiguration>();
        /// <summary>The connected network's SSID, or null.</summary>
        public static string Connected { get; private set; }
        public static int LinkSpeed { get; set; } = 72;

        public static void AddInRange(string ssid, string bssid, int level)
        {
            InRange.Add(new ScanResult { Ssid = ssid, Bssid = bssid, Level = level });
        }

        /// <summary>The phone as it starts: these networks in range, and on the connected one (or on none).</summary>
        public static void SetUp(string connected, IEnumerable<string> inRange)
        {
            foreach (var ssid in inRange.Concat(connected == null ? new string[0] : new[] { connected }).Distinct())
                AddInRange(ssid, $"02:00:00:00:00:{InRange.Count:x2}", -45 - 5 * InRange.Count);
            if (connected != null)
                Join(connected);
        }

        /// <summary>The phone joined this network before: it is configured and connected.</summary>
        public static void Join(string ssid)
        {
            var config = Configured.FirstOrDefault(c => c.Ssid == Quote(ssid));
            if (config == null)
                AddNetwork(new WifiConfiguration { Ssid = Quote(ssid) });
            SetConnected(ssid);
        }

        public static void SetEnabled(bool enabled)
        {
            Enabled = enabled;
            if (!enabled)
                SetConnected(null);
        }

        public static void StartScan()
        {
            if (Enabled)
                Broadcasts.Send(new Intent(ScanResultsAction));
        }

        public static int AddNetwork(WifiConfiguration config)
        {
            config.NetworkId = _nextNetworkId++;
            Configured.Add(config);
            return config.NetworkId;
        }

        public static bool RemoveNetwork(int networkId)
        {
            var config = Configured.FirstOrDefault(c => c.NetworkId == networkId);
            if (config == null)
                return false;
            Configured.Remove(config);
            if (Connected != null && Quote(Connected) == config.Ssid)
                SetConnected(null);
            return true;
        }

        /// <summary>Joins the configured network when it is in range.</summary>
        public static void Reconnect(WifiConfiguration config)
        {
            var inRange = InRange.FirstOrDefault(ap => Quote(ap.Ssid) == config.Ssid);
            if (Enabled && inRange != null)
                SetConnected(inRange.Ssid);
        }

        public static void SetConnected(string ssid)
        {
            if (Connected == ssid)
                return;
            Connected = ssid;
            Broadcasts.Send(new Intent(ConnectivityAction));
        }

        public static string Quote(string ssid) => "\"" + ssid + "\"";
    }
}
