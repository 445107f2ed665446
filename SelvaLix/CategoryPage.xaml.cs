/*
 * Shows six setting categories and loads guide lines, date, full settings and camera image info
 * from the app's REST server, keeping clones of the settings and date as a baseline. Tapping a row
 * waits for that load, opens the matching editor page with the shared view models, and sets a flag
 * naming that editor. When navigation pops back to this page, OnPopped reads the flag, clamps
 * camera geometry, compares the edited section with the baseline and recolors the row through
 * setColorState. Apply sends the whole settings object to the server, and exit or back closes the
 * app after confirmation.
 */
using Acr.UserDialogs;
using SelvaLix.Resx;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvaLix
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class CategoryPage : ContentPage
	{
		#region Variable
		/// <summary>
		/// _Settings is the working copy the editors change; _LastSettings is cloned from it at the
		/// end of Init and is the baseline OnPopped compares against.
		/// </summary>
		public SettingsViewModel _Settings;
		public SettingsViewModel _LastSettings;
		/// <summary>
		/// Built in Init from fixed defaults rather than fetched, and never compared on return, so
		/// the Vehicle row keeps its color.
		/// </summary>
		public VehicleInfoViewModel _VehicleInfo;
		public DateModel _Date;
		public DateModel _LastDate;
		public GuideLineViewModel _GuideLines;
		public CameraImageInfoViewModel _CameraInfo;

		private ObservableCollection<CategoryViewModel> _category { get; set; }
		/// <summary>
		/// Each flag is set once its editor has been pushed, and is read and cleared by OnPopped
		/// when navigation returns here.
		/// </summary>
		bool _bIsLoadVehicle = false;
		bool _bIsLoadCamera = false;
		bool _bIsLoadADAS = false;
		bool _bIsLoadDVR = false;
		bool _bIsLoadFMS = false;
		bool _bIsLoadETC = false;
		/// <summary>
		/// Holds only the first Init; a pull-to-refresh runs Init again without replacing this
		/// task.
		/// </summary>
		readonly Task _initialTask;
		#endregion
		#region GUI Event
		public CategoryPage ()
		{
			InitializeComponent ();

			_category = new ObservableCollection<CategoryViewModel> ();
			// Every row starts as "Red", the string setColorState uses for ColorState.Default. The
			// tap handler matches rows by these localized titles.
			_category.Add (new CategoryViewModel () { ColorState = "Red", Name = AppResources.TitleVehicle, Type = AppResources.CategoryPageVehicleContent });
			_category.Add (new CategoryViewModel () { ColorState = "Red", Name = AppResources.TitleCamera, Type = AppResources.CategoryPageCameraContent });
			_category.Add (new CategoryViewModel () { ColorState = "Red", Name = AppResources.TitleADAS, Type = AppResources.CategoryPageADASContent });
			_category.Add (new CategoryViewModel () { ColorState = "Red", Name = AppResources.TitleDVR, Type = AppResources.CategoryPageDVRContent });
			_category.Add (new CategoryViewModel () { ColorState = "Red", Name = AppResources.TitleFMS, Type = AppResources.CategoryPageFMSContent });
			_category.Add (new CategoryViewModel () { ColorState = "Red", Name = AppResources.TitleEtc, Type = AppResources.CategoryPageEtcContent });
			lstCategory.ItemsSource = _category;
			// Init is started but not awaited, so _Settings, _GuideLines, _CameraInfo and _Date
			// stay null until all four requests finish. A tap waits for it before opening an
			// editor.
			_initialTask = Init ();

		}
		/// <summary>
		/// 서버의 설정값을 리턴받는 초기화 함수
		/// </summary>
		/// <returns></returns>
		async Task Init()
		{
			// App.Current is cast to App to reach its _restServer.
			App app = (App)App.Current;
				
			_VehicleInfo = new VehicleInfoViewModel ();
			// These assignments run before Init's first await, so _VehicleInfo is already set when
			// the constructor returns.
			_VehicleInfo.AnalogSpeedFactor = 5000;
			_VehicleInfo.AnalogLeftTurnSignalPolarity = true;
			_VehicleInfo.AnalogRightTurnSignalPolarity = true;
			_VehicleInfo.AnalogRPMFactor = 5000;
			_VehicleInfo.AnalogBrakeSignalPolarity = true;
			_VehicleInfo.GPSLeftTurnSignalPolarity = true;
			_VehicleInfo.GPSRightTurnSignalPolarity = true;
			_VehicleInfo.GPSRPMFactor = 5000;
			_VehicleInfo.GPSBrakeSignalPolarity = true;

			// The four requests run one after another. A failed Result only shows a toast; the
			// returned object is still stored and handed to the editors.
			_GuideLines = await app._restServer.getAsyncGuideLine ();
			if (_GuideLines.Result == false) {
				SToast.ShortMessage ("GuideLine " + Resx.AppResources.PopupMessage9);
			}
			_Date = await app._restServer.getAsyncDate ();
			if (_Date.Result == false) {
				SToast.ShortMessage ("Date " + Resx.AppResources.PopupMessage9);
			}
			_Settings = await app._restServer.getAsyncAllInfo ();
			if (_Settings.Result == false) {
				SToast.ShortMessage ("AllInfo " + Resx.AppResources.PopupMessage9);
			}
			_CameraInfo = await app._restServer.getAsyncCameraImageInfo ();
			if (_CameraInfo.Result == false) {
				SToast.ShortMessage ("CameraImageInfo " + Resx.AppResources.PopupMessage9);
			}
			// The baseline is taken after every request. When a refresh reruns Init, both the
			// working copy and the baseline are replaced, so edits not yet applied are dropped.
			_LastSettings = _Settings.Clone ();
			_LastDate = _Date.Clone ();
		}

		public async void lstCategory_ItemTapped (object sender, ItemTappedEventArgs e)
		{
			ListView view = (ListView)sender;
			await _initialTask;

			// Rows are found by comparing Name with the localized titles; a name matching none of
			// them opens nothing.
			var category =  e.Item as CategoryViewModel;
			if (category.Name == Resx.AppResources.TitleVehicle) {	// Vehicle
				// Passing by ref lets the editor's constructor reassign this field; after the
				// constructor returns, only changes made to the shared object stay visible here.
				await App.NavigationPage.Navigation.PushAsync(new VehiclePage (ref _VehicleInfo));
				// PushAsync completes once the page is shown, so the flag is set before the user
				// can pop back.
				_bIsLoadVehicle = true;
				return;
			} else if (category.Name == Resx.AppResources.TitleCamera) {	// camera
				await App.NavigationPage.Navigation.PushAsync(new CameraPage(ref _Settings, _GuideLines, _CameraInfo));
				_bIsLoadCamera = true;
				return;
			} else if (category.Name == Resx.AppResources.TitleADAS) {	// ADAS
				// Passing _Settings.SOLSARA and the Setting members by ref requires that they be
				// fields, since C# does not allow ref on properties.
				await App.NavigationPage.Navigation.PushAsync(new ADASPage(ref _Settings.SOLSARA));
				_bIsLoadADAS = true;
				return;
			} else if (category.Name == Resx.AppResources.TitleDVR) {	// DVR
				await App.NavigationPage.Navigation.PushAsync(new DVRPage(ref _Settings.Setting.DVR, ref _Date));
				_bIsLoadDVR = true;
				return;
			} else if (category.Name == Resx.AppResources.TitleFMS) {	// FMS
				await App.NavigationPage.Navigation.PushAsync(new FMSPage(ref _Settings.Setting.FMS));
				_bIsLoadFMS = true;
				return;
			} else if (category.Name == Resx.AppResources.TitleEtc) {	// ETC
				await App.NavigationPage.Navigation.PushAsync(new ETCPage(ref _Settings.Setting.ETC));
				_bIsLoadETC = true;
				return;
			}
		}

		/// <summary>
		/// Clearing the selection keeps rows from staying highlighted and lets the same row be
		/// tapped again.
		/// </summary>
		public void lstCategory_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			((ListView)sender).SelectedItem = null;
		}

		/// <summary>
		/// 내부 페이지 보여지고, pop하여 돌아왔을때 색상값 변경
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public void OnPopped(object sender, EventArgs args)
		{
			// return current page is not my page
			if (((NavigationPage)sender).CurrentPage != this)
				return;
			
			// The vehicle editor is not compared with anything, so only its flag is cleared.
			if (_bIsLoadVehicle) {
				_bIsLoadVehicle = false;
				return;
			}
			else if (_bIsLoadCamera) {
				// Each value is clamped into a range: height 50 to 350, center -50 to 50,
				// camera-to-wheel and camera-to-bumper 20 to 300, width 100 to 400. For example a
				// height of 400 becomes 350. Clamping runs before the comparison, so an edit
				// clamped back to the baseline value counts as unchanged.
				if (_Settings.Vehicle.CameraHeight < 50) {
					_Settings.Vehicle.CameraHeight = 50;
				} else if (_Settings.Vehicle.CameraHeight > 350) {
					_Settings.Vehicle.CameraHeight = 350;
				}

				if (_Settings.Vehicle.CameraCenter < -50) {
					_Settings.Vehicle.CameraCenter = -50;
				} else if (_Settings.Vehicle.CameraCenter > 50) {
					_Settings.Vehicle.CameraCenter = 50;
				}

				if (_Settings.Vehicle.Cam2WheelLength < 20) {
					_Settings.Vehicle.Cam2WheelLength = 20;
				} else if (_Settings.Vehicle.Cam2WheelLength > 300) {
					_Settings.Vehicle.Cam2WheelLength = 300;
				}

				if (_Settings.Vehicle.Cam2BumperLength < 20) {
					_Settings.Vehicle.Cam2BumperLength = 20;
				} else if (_Settings.Vehicle.Cam2BumperLength > 300) {
					_Settings.Vehicle.Cam2BumperLength = 300;
				}

				if (_Settings.Vehicle.VehicleWidth < 100) {
					_Settings.Vehicle.VehicleWidth = 100;
				} else if (_Settings.Vehicle.VehicleWidth > 400) {
					_Settings.Vehicle.VehicleWidth = 400;
				}

				// The camera editor also changes the SOLSARA vanish and hood lines, so an unchanged
				// Vehicle block still shows Modify when either line differs. Default is set first
				// so that either check can override it.
				if (_Settings.Vehicle.Equal(_LastSettings.Vehicle) == true) {
					setColorState (SOLSARAPage.Camera, ColorState.Default);

					if (_Settings.SOLSARA.VanishLine != _LastSettings.SOLSARA.VanishLine) {
						setColorState (SOLSARAPage.Camera, ColorState.Modify);
					}

					if (_Settings.SOLSARA.HoodLine != _LastSettings.SOLSARA.HoodLine) {
						setColorState (SOLSARAPage.Camera, ColorState.Modify);
					}
				} else {
					setColorState (SOLSARAPage.Camera, ColorState.Modify);
				}

				_bIsLoadCamera = false;
				return;
			}
			else if (_bIsLoadADAS) {
				// If LDW differs the row shows Modify at once; otherwise it starts at Default and
				// any difference in SDA, FCW, FPW, FVS or PCW turns it to Modify.
				if (_Settings.SOLSARA.LDW.Equal(_LastSettings.SOLSARA.LDW) == true) {
					setColorState (SOLSARAPage.ADAS, ColorState.Default);
					if (!_Settings.SOLSARA.SDA.Equal (_LastSettings.SOLSARA.SDA))
						setColorState (SOLSARAPage.ADAS, ColorState.Modify);
					if (!_Settings.SOLSARA.FCW.Equal (_LastSettings.SOLSARA.FCW))
						setColorState (SOLSARAPage.ADAS, ColorState.Modify);
					if (!_Settings.SOLSARA.FPW.Equal (_LastSettings.SOLSARA.FPW))
						setColorState (SOLSARAPage.ADAS, ColorState.Modify);
					if (!_Settings.SOLSARA.FVS.Equal (_LastSettings.SOLSARA.FVS))
						setColorState (SOLSARAPage.ADAS, ColorState.Modify);
					if (!_Settings.SOLSARA.PCW.Equal (_LastSettings.SOLSARA.PCW))
						setColorState (SOLSARAPage.ADAS, ColorState.Modify);
				} else {
					setColorState (SOLSARAPage.ADAS, ColorState.Modify);
				}

				_bIsLoadADAS = false;
				return;
			}
			else if (_bIsLoadDVR) {
				// Only Setting.DVR is compared; the date the DVR editor receives does not affect
				// the color.
				if (_Settings.Setting.DVR.Equal(_LastSettings.Setting.DVR) == true) {
					setColorState (SOLSARAPage.DVR, ColorState.Default);
				} else {
					setColorState (SOLSARAPage.DVR, ColorState.Modify);
				}
				_bIsLoadDVR = false;
				return;
			}
			else if (_bIsLoadFMS) {
				if (_Settings.Setting.FMS.Equal(_LastSettings.Setting.FMS) == true) {
					setColorState (SOLSARAPage.FMS, ColorState.Default);
				} else {
					setColorState (SOLSARAPage.FMS, ColorState.Modify);
				}
				_bIsLoadFMS = false;
				return;
			}
			else if (_bIsLoadETC) {
				if (_Settings.Setting.ETC.Equal(_LastSettings.Setting.ETC) == true) {
					setColorState (SOLSARAPage.ETC, ColorState.Default);
				} else {
					setColorState (SOLSARAPage.ETC, ColorState.Modify);
				}
				_bIsLoadETC = false;
				return;
			}
		}

		/// <summary>
		/// A ColorState not listed below leaves the row's color as it was, though the list is still
		/// rebound.
		/// </summary>
		void setColorState(SOLSARAPage page, ColorState color)
		{
			// The enum value of page is used as a list index, so SOLSARAPage must number its members
			// in the same order the constructor adds the categories: Vehicle 0, Camera 1, ADAS 2,
			// DVR 3, FMS 4, ETC 5.
			var item = _category.ElementAt (Convert.ToInt32(page));

			if (color == ColorState.None) {
				item.ColorState = "White";
			} else if (color == ColorState.Default) {
				item.ColorState = "Red";
			} else if (color == ColorState.Modify) {
				item.ColorState = "Yellow";
			} else if (color == ColorState.Preset) {
				item.ColorState = "Green";
			} else if (color == ColorState.Confirm) {
				item.ColorState = "Blue";
			}

			// refersh
			lstCategory.ItemsSource = null;
			// Setting ItemsSource to null and then back makes the ListView rebuild its rows, so
			// the new ColorState string is shown.
			lstCategory.ItemsSource = _category;
		}

		/// <summary>
		/// "EXIT SOLSARA Settings" 버튼 클릭시
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		async void OnMeuExitClicked(object sender, EventArgs args)
		{
			// DisplayAlert returns true when the accept button (PopupOK) is pressed.
			if (await this.DisplayAlert (Resx.AppResources.PopupExit, Resx.AppResources.PopupMessage8, Resx.AppResources.PopupOK, Resx.AppResources.PopupCancel) == true) {
				DependencyService.Get<ICloseManager> ().Close ();
			}
		}

		/// <summary>
		/// Apply 버튼 클릭시, SDCard에 값 저장 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		async void OnClickedApply(object sender, EventArgs args)
		{
			if (await this.DisplayAlert (Resx.AppResources.PopupApply, Resx.AppResources.PopupMessage10, Resx.AppResources.PopupOK, Resx.AppResources.PopupCancel) == true) {
				// SDCard에 설정값 저장 요청
				App app = (App)App.Current;
				// The result is compared with 5: equal closes the app after a message, lower shows
				// a failure toast, and higher does nothing.
				int result = await app._restServer.setAsyncAllInfo (_Settings);
				if (result == 5) {
					// On iOS the message is a modal alert awaited before closing; on Android it is
					// a toast and the close follows at once.
					if(Xamarin.Forms.Device.RuntimePlatform == "iOS")
						await this.DisplayAlert (Resx.AppResources.PopupExit, Resx.AppResources.PopupMessage11 + "\n" + Resx.AppResources.PopupMessage2, Resx.AppResources.PopupOK);
					else if(Xamarin.Forms.Device.RuntimePlatform == "Android")
						SToast.ShortMessage(Resx.AppResources.PopupMessage11);

					DependencyService.Get<ICloseManager> ().Close ();
				} else if (result < 5) {
					SToast.ShortMessage(Resx.AppResources.PopupMessage12);
				}
			}
		}


		/// <summary>
		/// Android: OnBackButtonPressed 후 EXIT SOLSARA Settings 가 호출되도록 우선순위 변경
		/// </summary>
		/// <returns></returns>
		protected override bool OnBackButtonPressed ()
		{
			// The override must return at once, so the awaited confirmation is posted to the main
			// thread instead of being awaited here.
			Device.BeginInvokeOnMainThread (async () => {
				if (await this.DisplayAlert (Resx.AppResources.PopupExit, Resx.AppResources.PopupMessage8, Resx.AppResources.PopupOK, Resx.AppResources.PopupCancel) == true) {
					DependencyService.Get<ICloseManager> ().Close ();
				}
			});

			// Returning true stops the default back navigation; leaving happens only through the
			// confirmation.
			return true;
		}
		#endregion
		#region Public Function
		/// <summary>
		/// These accessors expose the same objects the editors change.
		/// </summary>
		public VehicleInfoViewModel GetVehicleInfo()
		{
			return _VehicleInfo;
		}
		public void SetVehicleInfo(VehicleInfoViewModel vehicleInfo)
		{
			_VehicleInfo = vehicleInfo;
		}
		public SettingsViewModel GetSettings()
		{
			return _Settings;
		}
		/// <summary>
		/// Replacing _Settings leaves _LastSettings as it was, so later comparisons still use the
		/// loaded baseline.
		/// </summary>
		public void SetSettings(SettingsViewModel settings)
		{
			_Settings = settings;
		}
		async void lstCategory_Refreshing(object sender, EventArgs e)
		{
			await Init ();
			// The refresh indicator is stopped only after Init finishes; row colors are not reset
			// by the reload.
			lstCategory.EndRefresh ();
		}
		#endregion
	}
}
