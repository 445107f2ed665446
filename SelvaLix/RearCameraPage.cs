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
    ///   This page is to display the rear camera of the car
    /// </summary>
    public class RearCameraPage : ContentPage
    {
        public string urlServer;
        public bool _IsRunningTimer;
        public App _App;

        /// <summary>
        ///  This is the constructor of the object RearCameraPage
        /// </summary>
        /// <param name="url"> url of the unit </param>
        public RearCameraPage (string url)
		{
            urlServer = url;
            // Cached from the running application; the constructor throws if the current
            // application is not an App.
            _App = (App)Xamarin.Forms.Application.Current;
        }

        /// <summary>
        ///   This function is called when the page is displayed
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            Title = AppResources.CameraPageRearCamera;
        }

        /// <summary>
        ///   This function is called when the page is leaved
        /// </summary>
        protected override void OnDisappearing()
        {
            // No setting is written back here, unlike the line pages; leaving only stops the timer
            // flag.
            base.OnDisappearing();

            // Clearing this flag is the only stop signal for any timer loop that checks it.
            _IsRunningTimer = false;
        }
    }
}
