// Stand-in for Xamarin.Forms.Platform.Android's start-up: Forms.Init and the platform services
// that Xamarin.Forms asks of Android (main thread, timers, assemblies, sizes, system resources).
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using StandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            // Xamarin.Forms on Android chooses Tablet for wide screens, but here the idiom is
            // always Phone.
            Device.SetIdiom(TargetIdiom.Phone);
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        class AndroidDeviceInfo : DeviceInfo
        {
            /// <summary>
            /// The screen sizes and the scaling are fixed here instead of being read from the
            /// device's display.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(540, 960);
            public override double ScalingFactor => 2;
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class AndroidPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => !MainThread.IsMain;
            public string RuntimePlatform => Device.Android;
            /// <summary>
            /// The theme is always Light here; Android reports the system's night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => MainThread.Post(action);

            public void StartTimer(TimeSpan interval, Func<bool> callback) =>
                MainThread.PostDelayed(interval, () =>
                {
                    if (callback())
                        StartTimer(interval, callback);
                });

            public Ticker CreateTicker() => new MainThreadTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Large: return 22;
                    default: return 18;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri);

            /// <summary>
            /// This throws here, while Xamarin.Forms on Android returns the app's isolated storage.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            /// <summary>
            /// The address is only shown on the screen; Xamarin.Forms on Android opens it with a
            /// view intent.
            /// </summary>
            public void OpenUriAction(Uri uri) => Screen.Show("open: " + uri);

            public void QuitApplication() => MainThread.Quit();

            /// <summary>
            /// Every view measures 0 by 0 here, where Android measures the view's native renderer.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
        }

        class MainThreadTicker : Ticker
        {
            bool _enabled;

            protected override void EnableTimer()
            {
                _enabled = true;
                Tick();
            }

            void Tick() => MainThread.PostDelayed(TimeSpan.FromMilliseconds(16), () =>
            {
                if (_enabled)
                {
                    SendSignals();
                    Tick();
                }
            });

            protected override void DisableTimer() => _enabled = false;
        }
    }
}
