// Stand-in for Xam.Plugin.Connectivity (not served by the registry), called members only. Its
// Android side listens to the phone's connectivity broadcasts, as the real plugin does.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Net;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public enum ConnectionType
    {
        /// <summary>
        /// Only WiFi is defined here; the real plugin's enum also has Cellular and other network
        /// kinds.
        /// </summary>
        WiFi
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    public class ConnectivityTypeChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
        public IEnumerable<ConnectionType> ConnectionTypes { get; set; }
    }

    public interface IConnectivity
    {
        event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
        event EventHandler<ConnectivityTypeChangedEventArgs> ConnectivityTypeChanged;
        IEnumerable<ConnectionType> ConnectionTypes { get; }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        static readonly Lazy<IConnectivity> _current = new Lazy<IConnectivity>(() => new ConnectivityImplementation());

        public static IConnectivity Current => _current.Value;

        class ConnectivityImplementation : BroadcastReceiver, IConnectivity
        {
            public ConnectivityImplementation() =>
                Android.App.Application.Context.RegisterReceiver(this, new IntentFilter(StandIn.WiFi.ConnectivityAction));

            public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
            public event EventHandler<ConnectivityTypeChangedEventArgs> ConnectivityTypeChanged;

            NetworkInfo Active => ((ConnectivityManager)Android.App.Application.Context.GetSystemService(Context.ConnectivityService)).ActiveNetworkInfo;

            public IEnumerable<ConnectionType> ConnectionTypes
            {
                get
                {
                    var active = Active;
                    // Gives WiFi only when the active network is a connected Wi-Fi one, and an
                    // empty list otherwise; the real plugin also reports cellular and other
                    // network types.
                    return active != null && active.IsConnected && active.Type == ConnectivityType.Wifi
                        ? new[] { ConnectionType.WiFi }
                        : new ConnectionType[0];
                }
            }

            public override void OnReceive(Context context, Intent intent)
            {
                var connected = Active?.IsConnected == true;
                ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = connected });
                ConnectivityTypeChanged?.Invoke(this, new ConnectivityTypeChangedEventArgs { IsConnected = connected, ConnectionTypes = ConnectionTypes });
            }
        }
    }
}
