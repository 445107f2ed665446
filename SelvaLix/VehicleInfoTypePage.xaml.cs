/*
 * A tabbed settings page that edits one vehicle-info view model. The selected tab's index becomes
 * the model's Type, and selecting certain tabs forces preset values into both the controls and the
 * model. A browse button accepts only a non-empty picked file named like mdasinfo*.dat and stores
 * its path and bytes. Each control's PropertyChanged handler copies its switch state or
 * range-checked number into the model. All handlers are gated by _bIsLoad, which becomes true only
 * at the end of the constructor, so events raised while InitializeComponent builds the controls
 * never reach the model.
 */
using System;
using System.ComponentModel;
using System.IO;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelvaLix.Resx;

namespace SelvaLix
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VehicleInfoTypePage : TabbedPage
	{
		/// <summary>
		/// Stays false until construction finishes; every PropertyChanged handler checks it before
		/// writing to the model.
		/// </summary>
		bool _bIsLoad;
        int _lastType;
		VehicleInfoViewModel _vehicleInfo;

		public VehicleInfoTypePage(ref VehicleInfoViewModel vehicleInfo)
		{
			InitializeComponent();

			_vehicleInfo = vehicleInfo;
            // The page always starts on LorvitraConnect, overwriting whatever Type the caller
            // passed in.
            _lastType = _vehicleInfo.Type = VehicleInfoViewModel.EmulatorType.LorvitraConnect;

			// タブが変更された時
			this.CurrentPageChanged += (sender , e) =>  {
				_lastType = _vehicleInfo.Type;
				// The tab's position is used directly as the emulator type, so the order of
				// Children in the XAML must match the numeric values of the EmulatorType constants
				// compared below.
				_vehicleInfo.Type = this.Children.IndexOf(CurrentPage);
                if (_vehicleInfo.Type == VehicleInfoViewModel.EmulatorType.LorvitraConnect)
                {
                    // Only the path is cleared here; InfoFileName, InfoPathName and InfoFileArray
                    // keep any earlier file's values.
                    labelFilePath.Text = _vehicleInfo.InfoFilePath = "";
                }
                else if (_vehicleInfo.Type == VehicleInfoViewModel.EmulatorType.Rarslim)
                {
                    // 設定値を強制的に変更する
                    entryAnalogSpeedFactor.Text = "11000";
                    switchAnalogLeftTurnSignalPolarity.On = true;
                    switchAnalogRightTurnSignalPolarity.On = true;
                    switchAnalogBrakeSignalPolarity.On = true;
                    entryAnalogRPMFactor.Text = "5000";
                    // 構造体を更新する
                    _vehicleInfo.AnalogSpeedFactor = Int32.Parse(entryAnalogSpeedFactor.Text);
                    _vehicleInfo.AnalogLeftTurnSignalPolarity = switchAnalogLeftTurnSignalPolarity.On;
                    _vehicleInfo.AnalogRightTurnSignalPolarity = switchAnalogRightTurnSignalPolarity.On;
                    _vehicleInfo.AnalogBrakeSignalPolarity = switchAnalogBrakeSignalPolarity.On;
                    _vehicleInfo.AnalogRPMFactor = Int32.Parse(entryAnalogRPMFactor.Text);
                }
                else if (_vehicleInfo.Type == VehicleInfoViewModel.EmulatorType.GPS)
                {
                    //設定値を強制的に変更する
                    switchGPSLeftTurnSignalPolarity.On = true;
                    switchGPSRightTurnSignalPolarity.On = true;
                    switchGPSBrakeSignalPolarity.On = true;
                    entryGPSRPMFactor.Text = "5000";

                    // 構造体を更新する
                    _vehicleInfo.GPSLeftTurnSignalPolarity = switchGPSLeftTurnSignalPolarity.On;
                    _vehicleInfo.GPSRightTurnSignalPolarity = switchGPSRightTurnSignalPolarity.On;
                    _vehicleInfo.GPSBrakeSignalPolarity = switchGPSBrakeSignalPolarity.On;
                    _vehicleInfo.GPSRPMFactor = Int32.Parse(entryGPSRPMFactor.Text);
                }
            };

			// ロード完了
			_bIsLoad = true;
		}

		async void OnFileBrowser_Clicked(object sender, EventArgs e)
		{
			// The empty catch swallows any exception from picking or checking the file, so the
			// page simply stays unchanged.
			try
			{
                var pickData = await Plugin.FilePicker.CrossFilePicker.Current.PickFile();

                // An empty file is rejected with the PopupMessage14 alert.
                if (pickData.DataArray.Length != 0)
                {
                    // Lowercasing makes the name check case-insensitive; when the picker gives no
                    // file name, the full path is checked instead.
                    var fileName = pickData.FileName.ToLower();
                    if (fileName == "")
                    {
                        fileName = pickData.FilePath.ToLower();
                    }
                    var fileFIRST = Path.GetFileNameWithoutExtension(fileName);
                    var fileSECOND = Path.GetExtension(fileName);

                    // Only prefixes are checked: "MDASINFO_01.DAT" becomes "mdasinfo_01" and
                    // ".dat" and is accepted, while "info.dat" fails because its stem is shorter
                    // than 8 characters.
                    if (fileFIRST.Length >= 8 && fileFIRST.Substring(0, 8).StartsWith("mdasinfo") &&
                        fileSECOND.Length >= 4 && fileSECOND.Substring(0, 4).StartsWith(".dat"))
                    {
                        // 正しいファイル
                        labelFilePath.Text = pickData.FilePath;
                        _vehicleInfo.InfoFilePath = pickData.FilePath;
                        // ファイル情報を保存
                        _vehicleInfo.InfoFileName = "mdasinfo.dat";
                        _vehicleInfo.InfoPathName = Path.GetDirectoryName(pickData.FilePath);
                        _vehicleInfo.InfoFileArray = pickData.DataArray;
                    }
                    else
                    {
                        // A non-empty file with the wrong name gets the PopupMessage16 alert
                        // instead.
                        await DisplayAlert(AppResources.PopupOK, AppResources.PopupMessage16 + "\n" + AppResources.PopupMessage15, AppResources.PopupOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.PopupOK, AppResources.PopupMessage14 + "\n" + AppResources.PopupMessage15, AppResources.PopupOK);
                }
            }
            catch { }
		}

		/// <summary>
		/// Non-numeric text is ignored silently and the model keeps its last valid value; a number
		/// outside 1..50000 (e.g. "0" or "60000") only shows a toast.
		/// </summary>
		void entryAnalogSpeedFactor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_bIsLoad && e.PropertyName == "Text" && entryAnalogSpeedFactor.Text.Length > 0)
            {
                if (Int32.TryParse(entryAnalogSpeedFactor.Text, out int value))
                {
                    if (1 <= value && value <= 50000)
                    {
                        _vehicleInfo.AnalogSpeedFactor = value;
                    }
                    else
                    {
                        SToast.ShortMessage(AppResources.PopupMessage17);
                    }
                }
            }
        }

        /// <summary>
        /// Copies On for any property change, not just On, which is harmless because it only
        /// rewrites the same value.
        /// </summary>
        void switchAnalogLeftTurnSignalPolarity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_bIsLoad)
            {
                _vehicleInfo.AnalogLeftTurnSignalPolarity = switchAnalogLeftTurnSignalPolarity.On;
            }
        }

        void switchAnalogRightTurnSignalPolarity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_bIsLoad)
            {
                _vehicleInfo.AnalogRightTurnSignalPolarity = switchAnalogRightTurnSignalPolarity.On;
            }
        }

        void switchAnalogBrakeSignalPolarity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_bIsLoad)
            {
                _vehicleInfo.AnalogBrakeSignalPolarity = switchAnalogBrakeSignalPolarity.On;
            }
        }

        /// <summary>
        /// Uses the same rules as the speed factor: only values in 1..50000 are stored.
        /// </summary>
        void entryAnalogRPMFactor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_bIsLoad && e.PropertyName == "Text" && entryAnalogRPMFactor.Text.Length > 0)
            {
                if (Int32.TryParse(entryAnalogRPMFactor.Text, out int value))
                {
                    if (1 <= value && value <= 50000)
                    {
                        _vehicleInfo.AnalogRPMFactor = value;
                    }
                    else
                    {
                        SToast.ShortMessage(AppResources.PopupMessage17);
                    }
                }
            }
        }
        /// <summary>
        /// Applies the same load gate and copy as the analog switches, but writes the GPS fields.
        /// </summary>
        void switchGPSLeftTurnSignalPolarity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_bIsLoad)
            {
                _vehicleInfo.GPSLeftTurnSignalPolarity = switchGPSLeftTurnSignalPolarity.On;
            }
        }

        void switchGPSRightTurnSignalPolarity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_bIsLoad)
            {
                _vehicleInfo.GPSRightTurnSignalPolarity = switchGPSRightTurnSignalPolarity.On;
            }
        }

        void switchGPSBrakeSignalPolarity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_bIsLoad)
            {
                _vehicleInfo.GPSBrakeSignalPolarity = switchGPSBrakeSignalPolarity.On;
            }
        }

        void entryGPSRPMFactor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Checks for null rather than length, but empty text still fails TryParse, so the
            // result matches the analog handlers.
            if (_bIsLoad && e.PropertyName == "Text" && entryGPSRPMFactor.Text != null)
            {
                if (Int32.TryParse(entryGPSRPMFactor.Text, out int value))
                {
                    if (1 <= value && value <= 50000)
                    {
                        _vehicleInfo.GPSRPMFactor = value;
                    }
                    else
                    {
                        SToast.ShortMessage(AppResources.PopupMessage17);
                    }
                }
            }
        }

    }
}
