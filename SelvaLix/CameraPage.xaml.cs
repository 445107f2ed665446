/*
 * A settings page where the user edits the vehicle's camera measurements and opens sub-pages that
 * show the front and rear camera images and adjust the horizon and hood lines. The constructor
 * works out vanish-line bounds from the camera height and product type, fills the entries from the
 * shared settings, and enables the rear camera control when rear image info exists. Each tap
 * handler sets its own flag before pushing a page, and OnPopped clears those flags once navigation
 * returns here. Entry handlers write parsed integers straight into the settings and show a toast
 * when a value is out of range, but they keep the value.
 */
using Acr.UserDialogs;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvaLix
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CameraPage : ContentPage
	{
		public SettingsViewModel _settings;
		public GuideLineViewModel _guidelines;
		public CameraImageInfoViewModel _CameraInfo;
		/// <summary>
		/// Stays false until initialControl has filled the entries, so the PropertyChanged handlers
		/// ignore the Text changes made during that fill.
		/// </summary>
		bool _bIsLoad;
		bool _bIsConnectRearCamera;
		/// <summary>
		/// One guard per sub-page: set on tap, cleared in OnPopped, so a second tap before
		/// returning pushes nothing.
		/// </summary>
		bool _bIsLoadFrontCamera;
		bool _bIsLoadRearCamera;
		bool _bIsLoadHorizonLine;
		bool _bIsLoadHoodLine;
        readonly Task _initialTask;
		/// <summary>
		/// getMinMax runs before initialControl, and both read the settings; no entry handler
		/// writes back yet because _bIsLoad is still false.
		/// </summary>
		public CameraPage(ref SettingsViewModel settings,
						  GuideLineViewModel guideLines,
						  CameraImageInfoViewModel CameraInfo)
		{
			InitializeComponent();

			_settings = settings;
			_guidelines = guideLines;
			_CameraInfo = CameraInfo;

			//set max min
			getMinMax();
			//initial
			initialControl();

			// When Rear is null, deepRearCamera keeps whatever IsEnabled state the XAML gave it.
			if (_CameraInfo.Rear != null)
			{
				_bIsConnectRearCamera = true;

				if (_bIsConnectRearCamera)
				{
					deepRearCamera.IsEnabled = true;
				}
				else
				{
					deepRearCamera.IsEnabled = false;
				}
			}

		}

		/// <summary>
		/// Copies each vehicle value and both line values into its control, then sets _bIsLoad as
		/// the last step so later edits are saved.
		/// </summary>
		void initialControl()
		{
			//ETC
			entryCameraHeight.Text = _settings.Vehicle.CameraHeight.ToString();
			entryCameraCenter.Text = _settings.Vehicle.CameraCenter.ToString();
			entryCameraToWheel.Text = _settings.Vehicle.Cam2WheelLength.ToString();
			entryCameraToBumper.Text = _settings.Vehicle.Cam2BumperLength.ToString();
			entryVehicleWidth.Text = _settings.Vehicle.VehicleWidth.ToString();

			//line
			deepHorizonLine.ValueName = _settings.SOLSARA.VanishLine.ToString();
			deepHoodLine.ValueName = _settings.SOLSARA.HoodLine.ToString();

			_bIsLoad = true;
		}

		/// <summary>
		/// Picks a float range by product type and by camera-height band (up to 140, 141 to 160,
		/// above 160), then casts it to int, which truncates. For example, M5P with height 150
		/// gives 88.39 and 113.83, stored as 88 and 113. These bounds go to the front camera and
		/// horizon line pages.
		/// </summary>
		void getMinMax()
		{
			App current = (App)Xamarin.Forms.Application.Current;
			if (current._MProduct == App.MProduct.M5P)
			{
				float min = 72.40942f;
				float max = 129.4889f;
				if (_settings.Vehicle.CameraHeight <= 140)
				{
					min = 100.78607f;
					max = 126.55338f;
				}
				else if ((_settings.Vehicle.CameraHeight > 140) && (_settings.Vehicle.CameraHeight <= 160))
				{
					min = 88.39167f;
					max = 113.83282f;
				}
				else if (_settings.Vehicle.CameraHeight > 160)
				{
					min = 75.6711f;
					max = 101.112236f;
				}

				_guidelines.VanishLine.Min = (int)min;
				_guidelines.VanishLine.Max = (int)max;
			}
			else if (current._MProduct == App.MProduct.M9_NEW)
			{
				float min = 56.47059f;
				float max = 132.7731f;
				if (_settings.Vehicle.CameraHeight <= 140)
				{
					min = 94.78992f;
					max = 128.40337f;
				}
				else if ((_settings.Vehicle.CameraHeight > 140) && (_settings.Vehicle.CameraHeight <= 160))
				{
					min = 77.9832f;
					max = 111.59664f;
				}
				else if (_settings.Vehicle.CameraHeight > 160)
				{
					min = 60.84034f;
					max = 94.78992f;
				}

				_guidelines.VanishLine.Min = (int)min;
				_guidelines.VanishLine.Max = (int)max;
			}
			else
			{
				float min = 57.0f;
				float max = 132.66667f;
				if (_settings.Vehicle.CameraHeight <= 140)
				{
					min = 95.0f;
					max = 128.33333f;
				}
				else if ((_settings.Vehicle.CameraHeight > 140) && (_settings.Vehicle.CameraHeight <= 160))
				{
					min = 78.333336f;
					max = 111.666664f;
				}
				else if (_settings.Vehicle.CameraHeight > 160)
				{
					min = 61.333332f;
					max = 95.0f;
				}

				_guidelines.VanishLine.Min = (int)min;
				_guidelines.VanishLine.Max = (int)max;
			}
		}

		/// <summary>
		/// The flag is set before the await, so taps that arrive while the push is running return
		/// early.
		/// </summary>
		async void OnTappedFrontCamera(object sender, EventArgs args)
		{
			if (_bIsLoadFrontCamera)
			{
				return;
			}
			else
			{
				_bIsLoadFrontCamera = true;
			}

			App app = (App)Xamarin.Forms.Application.Current;
			FrontCameraPage page = new FrontCameraPage(app.urlImage + "image_front.jpg",
													   _guidelines.VanishLine.Min,
													   _guidelines.VanishLine.Max,
													   (int)app._MProduct);
			await Navigation.PushAsync(page);

			// On iOS, gestures are switched off once the sub-page is shown; OnPopped turns them
			// back on.
			if(Device.RuntimePlatform == Device.iOS)
			{
				app.SetGesture(false);
			}
		}

		async void OnTappedRearCamera(object sender, EventArgs args)
		{
			if (_bIsLoadRearCamera)
			{
				return;
			}
			else
			{
				_bIsLoadRearCamera = true;
			}

			App app = (App)Xamarin.Forms.Application.Current;
			RearCameraPage page = new RearCameraPage(app.urlImage + "image_rear.jpg");
			await Navigation.PushAsync(page);

			if (Device.RuntimePlatform == Device.iOS)
			{
				app.SetGesture(false);
			}
		}

		async void OnTappedHorizonLine(object sender, EventArgs args)
		{
			if (_bIsLoadHorizonLine)
			{
				return;
			}
			else
			{
				_bIsLoadHorizonLine = true;
			}

			App app = (App)Xamarin.Forms.Application.Current;
			// Passes the current vanish line value along with the bounds that getMinMax computed.
			HorizonLinePage page = new HorizonLinePage(app.urlImage + "image_front.jpg",
                                                        _settings.SOLSARA.VanishLine,
                                                        _guidelines.VanishLine.Min,
                                                        _guidelines.VanishLine.Max,                                      
                                                        (int)app._MProduct);
			await Navigation.PushAsync(page);

			if (Device.RuntimePlatform == Device.iOS)
			{
				app.SetGesture(false);
			}
		}

		async void OnTappedHoodLine(object sender, EventArgs args)
		{
			if (_bIsLoadHoodLine)
			{
				return;
			}
			else
			{
				_bIsLoadHoodLine = true;
			}

			App app = (App)Xamarin.Forms.Application.Current;
			// The lower bound is fixed at 160. The upper bound comes from
			// _guidelines.HoodLine.Max, which getMinMax does not set.
			HoodLinePage page = new HoodLinePage(app.urlImage + "image_front.jpg",
                                                 _settings.SOLSARA.HoodLine,
                                                 160,
                                                 _guidelines.HoodLine.Max,                                          
                                                 (int)app._MProduct);
            await Navigation.PushAsync(page);

			if (Device.RuntimePlatform == Device.iOS)
			{
				app.SetGesture(false);
			}
		}

		protected override void OnAppearing()
		{
			// Subscribes every time the page appears. Android unsubscribes in OnDisappearing; iOS
			// unsubscribes in OnPopped.
			App.NavigationPage.Popped += OnPopped;
			base.OnAppearing();
		}
		protected override void OnDisappearing()
		{
			if (Xamarin.Forms.Device.RuntimePlatform == "Android")
			{
				App.NavigationPage.Popped -= OnPopped;
			}
			base.OnDisappearing();
		}

		public void OnPopped(object sender, EventArgs args)
		{
			// The cast assumes that Popped is raised by a NavigationPage.
			NavigationPage navi = (NavigationPage)sender;
			// Popped fires for any page; only react when the pop returned to this page. On iOS a
			// pop of this page itself ends its subscription.
			if (navi.CurrentPage != this)
			{
				if (Device.RuntimePlatform == Device.iOS && ((NavigationEventArgs)args).Page == this)
					App.NavigationPage.Popped -= OnPopped;
				return;
			}

			// Front and rear only need their flags cleared. Horizon and hood also re-read their
			// values from the category page's settings rather than from _settings, so the labels
			// show what the sub-page saved there.
			App current = (App)Xamarin.Forms.Application.Current;

			if (_bIsLoadFrontCamera)
			{
				_bIsLoadFrontCamera = false;
			}

			if (_bIsLoadRearCamera)
			{
				_bIsLoadRearCamera = false;
			}

			if (_bIsLoadHorizonLine)
			{
				deepHorizonLine.ValueName = current._categoryPage._Settings.SOLSARA.VanishLine.ToString();
				_bIsLoadHorizonLine = false;
			}

			if (_bIsLoadHoodLine)
			{
				deepHoodLine.ValueName = current._categoryPage._Settings.SOLSARA.HoodLine.ToString();
				_bIsLoadHoodLine = false;
			}

			// Restores the gestures that the tap handlers disabled and drops the subscription; the
			// next OnAppearing adds it again.
			if (Device.RuntimePlatform == Device.iOS)
			{
				current.SetGesture(true);

				App.NavigationPage.Popped -= OnPopped;
			}
		}

		/// <summary>
		/// Only this handler calls getMinMax again, so a height change moves the vanish-line bounds
		/// that sub-pages opened afterwards will receive. Typing 400 stores 400, selects the
		/// above-160 band and shows PopupMessage18; the value is not rejected.
		/// </summary>
		void entryCameraHeight_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			int value;

			// The length check keeps a cleared field from being written. TryParse rejects
			// non-numbers and out-of-int values, so only a whole number is written.
			if (e.PropertyName == "Text" &&
				_bIsLoad &&
				this.entryCameraHeight.Text.Length > 0 &&
				int.TryParse(entryCameraHeight.Text, out value))
			{
				_settings.Vehicle.CameraHeight = value;
				getMinMax();

				if (value < 50 || value > 350)
				{
					SelvaLix.SToast.ShortMessage(SelvaLix.Resx.AppResources.PopupMessage18);
				}
			}
		}
		void entryCameraCenter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			int value;

			// Negative input parses, so -50 through 50 pass without a warning. A lone "-" fails
			// TryParse, so nothing is written while the sign is typed.
			if (e.PropertyName == "Text" &&
				_bIsLoad &&
				this.entryCameraCenter.Text.Length > 0 &&
				int.TryParse(entryCameraCenter.Text, out value))
			{
				_settings.Vehicle.CameraCenter = value;

				if (value < -50 || value > 50)
				{
					SelvaLix.SToast.ShortMessage(SelvaLix.Resx.AppResources.PopupMessage19);
				}
			}
		}
		void entryCameraToWheel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			int value;

			// The allowed range is 20 through 300 inclusive; anything outside it is stored and
			// then warned about with a toast.
			if (e.PropertyName == "Text" &&
				_bIsLoad &&
				this.entryCameraToWheel.Text.Length > 0 &&
				int.TryParse(entryCameraToWheel.Text, out value))
			{
				_settings.Vehicle.Cam2WheelLength = value;

				if (value < 20 || value > 300)
				{
					SelvaLix.SToast.ShortMessage(SelvaLix.Resx.AppResources.PopupMessage20);
				}
			}
		}
		void entryCameraToBumper_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			int value;

			// Same rule as the wheel distance, 20 through 300, with its own message.
			if (e.PropertyName == "Text" &&
				_bIsLoad &&
				this.entryCameraToBumper.Text.Length > 0 &&
				int.TryParse(entryCameraToBumper.Text, out value))
			{
				_settings.Vehicle.Cam2BumperLength = value;

				if (value < 20 || value > 300)
				{
					SelvaLix.SToast.ShortMessage(SelvaLix.Resx.AppResources.PopupMessage21);
				}
			}
		}
		void entryVehicleWidth_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			int value;

			// Widths from 100 through 400 pass silently; any other parsed number is saved and then
			// warned about.
			if (e.PropertyName == "Text" &&
				_bIsLoad &&
				this.entryVehicleWidth.Text.Length > 0 &&
				int.TryParse(entryVehicleWidth.Text, out value))
			{
				_settings.Vehicle.VehicleWidth = value;

				if (value < 100 || value > 400)
				{
					SelvaLix.SToast.ShortMessage(SelvaLix.Resx.AppResources.PopupMessage22);
				}
			}
		}
	}
}
