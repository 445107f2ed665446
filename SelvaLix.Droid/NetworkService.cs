/*
 * Android side of the network service that finds, joins and leaves the device's Wi-Fi hotspots.
 * ScanSOLSARAList starts a scan and registers a receiver whose callback fills the hotspot list and
 * raises OnScanChanged. ConnectSOLSARA depends on the WifiManager stored by that scan. Static
 * members share state across instances: the last SSID joined through this class, and the scan's
 * WifiManager and receiver. Several checks ask ConnectivityManager for the active network and read
 * the Wi-Fi SSID directly.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using SelvaLix.Droid;

#endregion

[assembly:
    Xamarin.Forms.Dependency(typeof(NetworkService))
]

namespace SelvaLix.Droid
{
    /// <summary>
    /// Android side of SOLSARANetwork. Finds the device hotspots by scanning, joins one by SSID and
    /// reports whether the active connection is one of them.
    /// </summary>
    public class NetworkService : SOLSARANetwork
    {
        /// <summary>
        /// Set only after ConnectSOLSARA succeeds and cleared by DisconnectSOLSARA. While empty,
        /// GetCurrentSSID asks the live connection instead.
        /// </summary>
        private static string _strCurrentSSID = "";
        /// <summary>
        /// Assigned only by ScanSOLSARAList, and read by ConnectSOLSARA and GetCurrentLinkSpeed.
        /// </summary>
        private static WifiManager _wifiManager = null;
        private static WifiReceiver _wifiReceiver = null;
        /// <summary>
        /// This per-instance list is cleared when each scan starts and filled by
        /// OnScanResultAvailable; GetSOLSARAList returns this same list object, so callers see
        /// later changes.
        /// </summary>
        private readonly List<WiFiModel> WiFiLists = new List<WiFiModel>();
        private static List<string> WiFiNetworks;

        public NetworkService()
        {
            WiFiNetworks = new List<string>();
        }

        public static string GetCurrentSSID()
        {
            // A name remembered from ConnectSOLSARA takes precedence, even if the device has since
            // moved to another network.
            if (_strCurrentSSID != "") return _strCurrentSSID;

            return GetIsMDASbyString();
        }

        /// <summary>
        /// Returns the connected SSID, without Android's quotes, when the active network is Wi-Fi
        /// and its name contains "SOLSARA-9" or "SOLSARA-5P". Otherwise returns null.
        /// </summary>
        public static string GetIsMDASbyString()
        {
            var thisActivity = MainActivity.Instance;
            var connManager =
                (ConnectivityManager)thisActivity.GetSystemService(Context.ConnectivityService);
            var networkInfo = connManager.ActiveNetworkInfo;
            if (networkInfo != null)
            {
                var isConnected = networkInfo.IsConnected;
                var type = networkInfo.Type;

                if (isConnected && type == ConnectivityType.Wifi)
                {
                    var strSSID = ((WifiManager)
                            thisActivity.GetSystemService(Context.WifiService))
                        .ConnectionInfo.SSID;
                    // Android reports the SSID wrapped in double quotes, which Trim removes before
                    // the name is returned.
                    if (strSSID.IndexOf("SOLSARA-9") >= 0) return strSSID.Trim('"');
                    if (strSSID.IndexOf("SOLSARA-5P") >= 0) return strSSID.Trim('"');
                }
            }

            return null;
        }

        public override void EnableWiFi(bool bEnable)
        {
            var wifiManager = (WifiManager)
                MainActivity.Instance.GetSystemService(Context.WifiService);
            // If there is no manager, Wi-Fi is left unchanged.
            if (wifiManager != null) wifiManager.SetWifiEnabled(bEnable);
        }

        public override bool GetIsWiFiOn()
        {
            var wifiManager =
                (WifiManager)MainActivity.Instance.GetSystemService(Context.WifiService);
            if (wifiManager != null)
                if (wifiManager.IsWifiEnabled)
                    return true;

            return false;
        }

        public override bool GetIsWiFi()
        {
            var connManager = (ConnectivityManager)
                MainActivity.Instance.GetSystemService(Context.ConnectivityService);
            var networkInfo = connManager.ActiveNetworkInfo;
            if (networkInfo != null)
            {
                var isConnected = networkInfo.IsConnected;
                var type = networkInfo.Type;
                // This is true for any Wi-Fi connection, not only the hotspots; GetIsSOLSARA adds
                // the name check.
                if (isConnected && type == ConnectivityType.Wifi) return true;
            }

            return false;
        }

        public override bool GetIsSOLSARA()
        {
            var thisActivity = MainActivity.Instance;
            var connManager =
                (ConnectivityManager)thisActivity.GetSystemService(Context.ConnectivityService);
            var networkInfo = connManager.ActiveNetworkInfo;
            if (networkInfo != null)
            {
                var isConnected = networkInfo.IsConnected;
                var type = networkInfo.Type;

                if (isConnected && type == ConnectivityType.Wifi)
                {
                    var strSSID = ((WifiManager)
                            thisActivity.GetSystemService(Context.WifiService))
                        .ConnectionInfo.SSID;
                    // Same name test as GetIsMDASbyString, but it returns a flag instead of the
                    // name.
                    if (strSSID.IndexOf("SOLSARA-9") >= 0) return true;
                    if (strSSID.IndexOf("SOLSARA-5P") >= 0) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Starts an asynchronous scan and returns at once. Results reach WiFiLists later through
        /// OnScanResultAvailable, so GetSOLSARAList is empty until OnScanChanged fires.
        /// </summary>
        public override bool ScanSOLSARAList()
        {
            WiFiNetworks = new List<string>();

            var thisActivity = MainActivity.Instance;
            _wifiManager = (WifiManager)
                thisActivity.GetSystemService(Context.WifiService);

            // Clearing the list here also drops the results of any earlier scan.
            WiFiLists.Clear();
            if (_wifiManager != null)
            {
                // A receiver still waiting for an earlier scan is unregistered first.
                if (_wifiReceiver != null)
                    thisActivity.UnregisterReceiver(_wifiReceiver);
                _wifiReceiver = new WifiReceiver();
                // The handler belongs to this instance, so results go into the WiFiLists of the
                // instance that started the scan.
                _wifiReceiver.ScanResultsAvailable += OnScanResultAvailable;
                // A new receiver is registered on every call. It is unregistered after its first
                // result, in OnScanResultAvailable, or by the next call.
                thisActivity.RegisterReceiver(_wifiReceiver,
                    new IntentFilter("android.net.wifi.SCAN_RESULTS"));
                // Returns true once the scan is requested; the result of StartScan itself is not
                // checked.
                _wifiManager.StartScan();
                return true;
            }

            return false;
        }

        public override List<WiFiModel> GetSOLSARAList()
        {
            return WiFiLists;
        }

        public override bool ConnectSOLSARA(string strSSID)
        {
            var ssid = strSSID;
            // Every hotspot is joined with the same fixed pre-shared key; DisconnectSOLSARA builds
            // the same configuration to find it.
            var key = "12345678";

            var config = new WifiConfiguration();
            // WifiConfiguration expects the SSID and key in literal double quotes, for example
            // "SOLSARA-9x" with the quotes included.
            config.Ssid = "\"" + ssid + "\"";
            config.PreSharedKey = "\"" + key + "\"";
            config.Priority = 40;

            var networkId = -1;
            // _wifiManager is only assigned in ScanSOLSARAList, so this returns false unless a scan
            // has run first.
            if (_wifiManager != null)
            {
                // Any saved configuration with the same quoted SSID is removed first, so the new
                // configuration replaces it without leaving a duplicate entry.
                var existingNetwork = _wifiManager.ConfiguredNetworks.ToList()
                    .Where(n => n.Ssid.Equals(config.Ssid)).FirstOrDefault();
                if (existingNetwork != null)
                {
                    networkId = existingNetwork.NetworkId;
                    _wifiManager.RemoveNetwork(networkId);
                }

                networkId = _wifiManager.AddNetwork(config);
                // AddNetwork returns -1 on failure; ids start at 0.
                if (networkId >= 0)
                {
                    // Disconnecting first and enabling with true makes the new network the one
                    // chosen before reconnecting.
                    _wifiManager.Disconnect();
                    _wifiManager.EnableNetwork(networkId, true);
                    _wifiManager.Reconnect();
                    // The SSID is stored as passed, without quotes, so GetCurrentSSID returns it
                    // in the same form as GetIsMDASbyString.
                    _strCurrentSSID = strSSID;
                    return true;
                }
            }

            return false;
        }

        public override int GetCurrentLinkSpeed()
        {
            // Returns -1 if no scan has created the manager yet; otherwise returns Android's link
            // speed for the current connection, in Mbps.
            var nLinkSpeed = -1;
            if (_wifiManager != null) nLinkSpeed = _wifiManager.ConnectionInfo.LinkSpeed;
            return nLinkSpeed;
        }

        public static bool DisconnectSOLSARA(string strSSID)
        {
            var ssid = strSSID;
            var key = "12345678";
            var thisActivity = MainActivity.Instance;
            var wifiManager =
                (WifiManager)thisActivity.GetSystemService(Context.WifiService);
            var connManager =
                (ConnectivityManager)thisActivity.GetSystemService(Context.ConnectivityService);
            var networkInfo = connManager.ActiveNetworkInfo;
            // With no active network of any kind, the method returns false before looking at saved
            // configurations.
            if (networkInfo == null) return false;

            var config = new WifiConfiguration();
            config.Ssid = "\"" + ssid + "\"";
            config.PreSharedKey = "\"" + key + "\"";
            config.Priority = 40;

            var networkId = -1;
            if (wifiManager != null)
            {
                // The lookup matches only on the SSID in config; the key and priority play no part
                // in it.
                var existingNetwork = wifiManager.ConfiguredNetworks.ToList()
                    .Where(n => n.Ssid.Equals(config.Ssid)).FirstOrDefault();

                var info = wifiManager.ConnectionInfo;

                // The hotspot is left by forgetting its saved configuration, and _strCurrentSSID
                // is cleared only in this case; false means no matching configuration was saved.
                if (existingNetwork != null)
                {
                    networkId = existingNetwork.NetworkId;
                    wifiManager.RemoveNetwork(networkId);
                    _strCurrentSSID = "";
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps only SSIDs containing "SOLSARA-". Signal strength is bucketed into levels 0 to 4, and
        /// each level picks an icon from wifi_20 to wifi_100.
        /// </summary>
        public void OnScanResultAvailable(object sender, System.EventArgs e)
        {
            // Results whose SSID lacks the prefix are skipped; there is no de-duplication, so one
            // SSID seen from several access points appears once per result.
            foreach (var scanResult in _wifiManager.ScanResults)
                if (scanResult.Ssid.IndexOf("SOLSARA-") >= 0)
                    WiFiLists.Add(new WiFiModel
                    {
                        SSID = scanResult.Ssid,
                        BSSID = scanResult.Bssid,
                        Level = WifiManager.CalculateSignalLevel(
                            scanResult.Level, 5),
                        Signal =
                            WifiManager.CalculateSignalLevel(scanResult.Level, 5) >= 4 ? "wifi_100.png" :
                            WifiManager.CalculateSignalLevel(scanResult.Level, 5) >= 3 ? "wifi_80.png" :
                            WifiManager.CalculateSignalLevel(scanResult.Level, 5) >= 2 ? "wifi_60.png" :
                            WifiManager.CalculateSignalLevel(scanResult.Level, 5) >= 1 ? "wifi_40.png" :
                            WifiManager.CalculateSignalLevel(scanResult.Level, 5) >= 0 ? "wifi_20.png" : "wifi_none.png"
                    });
            // OnScanChanged runs before the receiver is unregistered, so subscribers see the full
            // list; the receiver is then dropped so the next scan registers a fresh one.
            OnScanChanged();
            MainActivity.Instance.UnregisterReceiver(_wifiReceiver);
            _wifiReceiver = null;
        }

        /// <summary>
        /// Forwards each scan-results broadcast to its ScanResultsAvailable event and keeps no data
        /// of its own.
        /// </summary>
        private class WifiReceiver : BroadcastReceiver
        {
            public event System.EventHandler ScanResultsAvailable;

            protected virtual void OnScanResultsAvailable()
            {
                // With no subscriber, the broadcast is ignored.
                if (ScanResultsAvailable != null)
                    ScanResultsAvailable(this, System.EventArgs.Empty);
            }

            public override void OnReceive(Context context, Intent intent)
            {
                OnScanResultsAvailable();
            }
        }
    }
}
