// Stand-in for Android.Net and Android.Net.Wifi: the app's view of the phone's Wi-Fi model (StandIn.WiFi).
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace Android.Net
{
    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get; set; }
        public ConnectivityType Type { get; set; }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        /// <summary>The Wi-Fi network when one is connected; the model has no mobile data.</summary>
        public NetworkInfo ActiveNetworkInfo =>
            WiFi.Connected == null ? null : new NetworkInfo { IsConnected = true, Type = ConnectivityType.Wifi };
    }

    public class Uri : Java.Lang.Object
    {
        readonly string _text;

        Uri(string text) => _text = text;

        public static Uri Parse(string text) => new Uri(text);

        public override string ToString() => _text;
    }
}

namespace Android.Net.Wifi
{
    public class ScanResult : Java.Lang.Object
    {
        public string Ssid { get; set; }
        public string Bssid { get; set; }
        public int Level { get; set; }
    }

    public class WifiConfiguration : Java.Lang.Object
    {
        public string Ssid { get; set; }
        public string PreSharedKey { get; set; }
        public int Priority { get; set; }
        public int NetworkId { get; set; } = -1;
        internal bool Enabled { get; set; }
    }

    public class WifiInfo : Java.Lang.Object
    {
        /// <summary>In double quotes, as Android reports it; "&lt;unknown ssid&gt;" when not connected.</summary>
        public string SSID { get; set; }
        public int LinkSpeed { get; set; }
    }

    public class WifiManager : Java.Lang.Object
    {
        public bool IsWifiEnabled => WiFi.Enabled;

        public bool SetWifiEnabled(bool enabled)
        {
            WiFi.SetEnabled(enabled);
            return true;
        }

        public bool StartScan()
        {
            WiFi.StartScan();
            return WiFi.Enabled;
        }

        public IList<ScanResult> ScanResults => WiFi.Enabled ? WiFi.InRange.ToList() : new List<ScanResult>();

        public IList<WifiConfiguration> ConfiguredNetworks => WiFi.Configured.ToList();

        public WifiInfo ConnectionInfo => WiFi.Connected == null
            ? new WifiInfo { SSID = "<unknown ssid>", LinkSpeed = -1 }
            : new WifiInfo { SSID = WiFi.Quote(WiFi.Connected), LinkSpeed = WiFi.LinkSpeed };

        public int AddNetwork(WifiConfiguration config) => config.Ssid == null ? -1 : WiFi.AddNetwork(config);

        public bool RemoveNetwork(int netId) => WiFi.RemoveNetwork(netId);

        public bool Disconnect()
        {
            WiFi.SetConnected(null);
            return true;
        }

        /// <summary>
        /// With attemptConnect true, this only disables the other networks. It does not connect
        /// until Reconnect is called, while Android would attempt the connection.
        /// </summary>
        public bool EnableNetwork(int netId, bool attemptConnect)
        {
            foreach (var config in WiFi.Configured)
                config.Enabled = config.NetworkId == netId || (!attemptConnect && config.Enabled);
            return WiFi.Configured.Any(c => c.NetworkId == netId);
        }

        public bool Reconnect()
        {
            var enabled = WiFi.Configured.FirstOrDefault(c => c.Enabled);
            if (enabled != null)
                WiFi.Reconnect(enabled);
            return true;
        }

        /// <summary>Android's bucketing of a signal strength (dBm) into numLevels levels.</summary>
        public static int CalculateSignalLevel(int rssi, int numLevels)
        {
            const int MinRssi = -100, MaxRssi = -55;
            if (rssi <= MinRssi)
                return 0;
            if (rssi >= MaxRssi)
                return numLevels - 1;
            return (rssi - MinRssi) * (numLevels - 1) / (MaxRssi - MinRssi);
        }
    }
}
