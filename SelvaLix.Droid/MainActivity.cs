/*
 * Starts the Forms app and exposes the running activity through a static Instance, which the
 * platform services use for system services and bitmap downloads. OnCreate initializes the dialog
 * library and Forms, stores Instance, registers the platform services and keeps the screen on
 * while the app is shown. The two download methods fetch an image URL and decode it into a Bitmap,
 * returning null on any failure.
 */
using System.Net;
using System.Net.Http;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using SelvaLix.Droid;
using SelvaLix;
using System.Threading.Tasks;

namespace SelvaLix.Droid
{
    /// <summary>
    /// Screen size and orientation changes are handled in place, so rotating the device does not
    /// recreate the activity and Instance stays valid.
    /// </summary>
    [Activity(Label = "SOLSARA Settings", Icon = "@drawable/icon", Theme = "@style/MainTheme", MainLauncher = true,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        internal static MainActivity Instance { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {

            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            base.OnCreate(bundle);
            Acr.UserDialogs.UserDialogs.Init(this);
            global::Xamarin.Forms.Forms.Init(this, bundle);

            // Set before LoadApplication, so code the app runs while loading can already reach the
            // activity.
            Instance = this;

            Xamarin.Forms.DependencyService.Register<IAudio, AudioService>();
            Xamarin.Forms.DependencyService.Register<ICloseManager, CloseManager>();
            Xamarin.Forms.DependencyService.Register<SOLSARANetwork, NetworkService>();

            Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            LoadApplication(new App());
        }

        public async Task<Bitmap> GetImageBitmapFromUrlAsync(string url)
        {
            Bitmap imageBitmap = null;

            try
            {
                using (var httpClient = new HttpClient())
                {
                    var imageBytes = await httpClient.GetByteArrayAsync(url);
                    // An empty body gives null without a decode attempt; a body that BitmapFactory
                    // cannot decode also ends as null.
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    }
                }
            }
            catch (System.Exception)
            {
                imageBitmap = null;
            }
            return imageBitmap;        
        }

        /// <summary>
        /// This blocking variant is used for the first image of a page and holds the calling thread
        /// until the download ends.
        /// </summary>
        public Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            try
            {
                using (var webClient = new WebClient())
                {
                    var imageBytes = webClient.DownloadData(url);
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    }
                }
            }
            catch (System.Exception)
            {
                imageBitmap = null;
            }
            return imageBitmap;
        }

    }
}
