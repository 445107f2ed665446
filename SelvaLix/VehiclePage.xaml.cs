/*
 * Opens sub-pages for a vehicle's type and test info, and when the user comes back sends the
 * chosen type's settings to the app's REST server. Tapping a row pushes a sub-page and sets a
 * flag. The navigation Popped handler is subscribed only while this page is showing; it checks the
 * flag, sends an upload, GPIO or GPS request depending on the emulator type, shows a toast on
 * success, and clears the flag.
 */
using System;
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvaLix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehiclePage : ContentPage
    {
        /// <summary>
        /// Set once the type sub-page is pushed, so the next pop back to this page sends the edited
        /// settings once.
        /// </summary>
        private bool _bIsLoadTypeOfVehicle;
        private bool _bIsLoadTestOfVehicle;
        
        private VehicleInfoViewModel _vehicleInfo;

        public VehiclePage(ref VehicleInfoViewModel vehicleInfo)
        {
            InitializeComponent();
            // This same instance is handed to the type sub-page and read back in OnPopped.
            _vehicleInfo = vehicleInfo;
        }
        protected override void OnAppearing()
        {
            App.NavigationPage.Popped += OnPopped;

            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            App.NavigationPage.Popped -= OnPopped;

            base.OnDisappearing();
        }
        public async void OnPopped(object sender, EventArgs args)
        {
            // Popped fires for any pop on the app's navigation page. Acting only when this page is
            // on top again means one of its sub-pages has just returned.
            if (((NavigationPage)sender).CurrentPage == this)
            {
                if (_bIsLoadTypeOfVehicle == true)
                {
                    if (_vehicleInfo.Type == VehicleInfoViewModel.EmulatorType.LorvitraConnect)
                    {
                        // Uploads only when a file path was chosen; a null or empty path skips the
                        // send and shows no toast.
                        if ((_vehicleInfo.InfoFilePath != null) && (_vehicleInfo.InfoFilePath != ""))
                        {
                            if (await ((App)Application.Current)._restServer.setAsyncUpload(_vehicleInfo.InfoFileName, _vehicleInfo.InfoFilePath, _vehicleInfo.InfoFileArray) == true)
                            {
                                SToast.ShortMessage(Resx.AppResources.TitleVehicle + " " + Resx.AppResources.PopupMessage13);
                            }
                        }
                    }
                    else if (_vehicleInfo.Type == VehicleInfoViewModel.EmulatorType.Rarslim)
                    {
                        if (await ((App)Application.Current)._restServer.setAsyncGPIO(_vehicleInfo) == true)
                        {
                            SToast.ShortMessage("GPIO " + Resx.AppResources.PopupMessage13);
                        }
                    }
                    else if (_vehicleInfo.Type == VehicleInfoViewModel.EmulatorType.GPS)
                    {
                        if (await ((App)Application.Current)._restServer.setAsyncGPS(_vehicleInfo) == true)
                        {
                            SToast.ShortMessage("GPS " + Resx.AppResources.PopupMessage13);
                        }
                    }
                    // Cleared whatever the send result, so a later pop does not send again.
                    _bIsLoadTypeOfVehicle = false;
                }
                if (_bIsLoadTestOfVehicle == true)
                {
                    // The test sub-page needs no follow-up here; the flag is only reset.
                    _bIsLoadTestOfVehicle = false;
                }
            }
        }

        private async void OnTappedTypeOfVehicleInfo(object sender, EventArgs args)
        {
            VehicleInfoTypePage page = new VehicleInfoTypePage(ref _vehicleInfo);
            await Navigation.PushAsync(page);
            _bIsLoadTypeOfVehicle = true;
        }
        private async void OnTappedTestOfVehicleInfo(object sender, EventArgs args)
        {
            VehicleInfoTestPage page = new VehicleInfoTestPage();
            await Navigation.PushAsync(page);
            _bIsLoadTestOfVehicle = true;
        }
    }
}
