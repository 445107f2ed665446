/*
 * Shuts the app down. If the current Wi-Fi is one of the device hotspots, its saved network is
 * removed first; then every activity in the task is finished through the main activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelvaLix;
using SelvaLix.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(CloseManager))]
namespace SelvaLix.Droid
{
    class CloseManager : ICloseManager
    {
        public void Close()
        {
            var ssid = NetworkService.GetCurrentSSID();
            if (ssid != null)
                NetworkService.DisconnectSOLSARA(ssid);
            Activity activity = null;

            if (MainActivity.Instance != null)
                activity = MainActivity.Instance;

            activity.FinishAffinity();
        }
    }
}
