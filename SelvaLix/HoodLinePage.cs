using Xamarin.Forms;

using Newtonsoft.Json;
using System.Net.Http;
using SelvaLix.Resx;

using Acr.UserDialogs;

using Plugin.Connectivity;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;

namespace SelvaLix
{
    /// <summary>
    ///   This page is to configure the Hood line
    /// </summary>
    public class HoodLinePage : ContentPage
    {
        /// <summary>
        /// Range the hood line is meant to stay within; the constructor stores it without checking
        /// the initial value against it.
        /// </summary>
        public int _Min;
        public int _Max;
        public string _urlServer;
        public bool _IsRunningTimer;
        public int _Hoodline;
        public int _Type;
        public App _App;

        /// <summary>
        ///  This is the constructor of the object HoodLinePage
        /// </summary>
        /// <param name="url"> url of the unit </param>
        /// <param name="nLine"> initial value </param>
        /// <param name="nMin"> minimum value </param>
        /// <param name="nMax"> maximum value </param>
        /// <param name="nType"> type of the camera </param>
        public HoodLinePage(string url, int nLine, int nMin, int nMax, int nType)
        {
            _urlServer = url;

            _Hoodline = nLine;
            _Min = nMin;
            _Max = nMax;
            _Type = nType;
            // Cached from the running application; the constructor throws if the current
            // application is not an App.
            _App = (App)Xamarin.Forms.Application.Current;
        }

        /// <summary>
        ///   This function is called when the page it displayed
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            Title = AppResources.CameraPageHoodLine;
        }

        /// <summary>
        ///   This function is called when the page it leaved
        /// </summary>
        protected override void OnDisappearing()
        {
            // The base handler runs before the value is written back to the shared settings.
            base.OnDisappearing();

            ((App)Xamarin.Forms.Application.Current)._categoryPage._Settings.SOLSARA.HoodLine = _Hoodline;
            // Clearing this flag is the only stop signal for any timer loop that checks it.
            _IsRunningTimer = false;
        }
    }
}
