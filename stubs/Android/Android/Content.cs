// Stand-in for Android.Content: context, system services, intents and broadcast receivers.
using System.Collections.Generic;
using System.Reflection;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.Net.Wifi;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string WifiService = "wifi";

        /// <summary>The package named in the app's AndroidManifest.xml.</summary>
        public string PackageName
        {
            get
            {
                using (var manifest = GetType().Assembly.GetManifestResourceStream("AndroidManifest.xml"))
                    return System.Xml.Linq.XDocument.Load(manifest).Root.Attribute("package").Value;
            }
        }

        public PackageManager PackageManager { get; } = new PackageManager();
        public Resources Resources { get; } = new Resources();

        public Java.Lang.Object GetSystemService(string name)
        {
            if (name == ConnectivityService)
                return new ConnectivityManager();
            if (name == WifiService)
                return new WifiManager();
            // Only the connectivity and wifi names give a service in this stub; Android also
            // serves many other names.
            return null;
        }

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            StandIn.Broadcasts.Register(receiver, filter);
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver) => StandIn.Broadcasts.Unregister(receiver);
    }

    public class Intent : Java.Lang.Object
    {
        public Intent(string action) => Action = action;
        public string Action { get; }
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action) => Actions.Add(action);
        public List<string> Actions { get; } = new List<string>();
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }
}

namespace Android.Content.PM
{
    [System.Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum PackageInfoFlags
    {
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Any package name gets an info here, while Android throws NameNotFoundException for a
        /// package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { PackageName = packageName };
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Density is fixed at 2 here instead of being read from the device.
        /// </summary>
        public float Density { get; set; } = 2.0f;
    }
}
