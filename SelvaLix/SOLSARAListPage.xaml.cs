/*
 * Lists nearby SOLSARA Wi-Fi units in a pull-to-refresh list and connects to the one the user
 * picks. A scan is started through the SOLSARANetwork dependency service, and its results arrive
 * later through the ScanChanged event, which fills _WiFiList and stops the spinner. The _IsScan
 * flag blocks a second scan until that event clears it. The Wi-Fi switch turns the radio on or
 * off, then rescans or empties the list. Picking an item asks for confirmation, connects, waits
 * for the unit, and then either opens the login page or, on a slow link, warns and closes the app.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvaLix
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SOLSARAListPage : ContentPage
	{
		bool _IsWiFiOn = false;
		bool _IsLoaded = false;
		/// <summary>
		/// Set from the moment a scan is requested until OnScanChanged runs; while it is true,
		/// ScanSOLSARA does nothing.
		/// </summary>
		bool _IsScan = false;

		public ObservableCollection<WiFiModel> _WiFiList { get; set; }

		public SOLSARAListPage()
		{
			InitializeComponent();

			_WiFiList = new ObservableCollection<WiFiModel>();

			if (DependencyService.Get<SOLSARANetwork>().GetIsWiFiOn())
			{
				_IsWiFiOn = true;
				switchWiFi.IsToggled = _IsWiFiOn;
			}
			else
			{
				_IsWiFiOn = false;
				switchWiFi.IsToggled = _IsWiFiOn;
			}

			switchWiFi.Toggled += switchWiFi_OnChanged;

			ScanSOLSARA();

			DependencyService.Get<SOLSARANetwork>().ScanChanged += OnScanChanged;

			_IsLoaded = true;
		}

		void switchWiFi_OnChanged(object sender, ToggledEventArgs e)
		{
			// Ignores toggles raised before the constructor has finished.
			if (!_IsLoaded)
				return;

			bool isOn = switchWiFi.IsToggled;

			DependencyService.Get<SOLSARANetwork>().EnableWiFi(isOn);

			if (isOn)
			{
				ScanSOLSARA();
			}
			else if (!isOn)
			{
				_WiFiList.Clear();
				listViewSOLSARA.ItemsSource = null;
			}
		}

		void listViewSOLSARA_Refreshing(object sender, EventArgs e)
		{
			ScanSOLSARA();
			// EndRefresh runs right after the scan is requested, so the pull indicator stops while
			// activityIndicator keeps spinning until results arrive.
			listViewSOLSARA.EndRefresh();
		}

		async void listViewSOLSARA_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (e.SelectedItem != null)
			{
				WiFiModel item = (WiFiModel)e.SelectedItem;

				if (await this.DisplayAlert(
						SelvaLix.Resx.AppResources.PopupCheckConnect,
					$"{item.SSID} ({item.BSSID})",
					SelvaLix.Resx.AppResources.PopupYes,
						SelvaLix.Resx.AppResources.PopupNo)
				)
				{
					var app = (App)Application.Current;
					app.Showload();

					if (DependencyService.Get<SOLSARANetwork>().ConnectSOLSARA(item.SSID))
					{
						// Polls up to 22 times at 500 ms, so it waits about 11 seconds at most for
						// the unit to report as SOLSARA before the speed check runs anyway.
						for (int i = 0; i <= 21; i++)
						{
							if (DependencyService.Get<SOLSARANetwork>().GetIsSOLSARA())
							{
								break;
							}
							await Task.Delay(500);
						}

						// A link speed below 10 counts as a failed connection and leads to the
						// warning and close.
						if (DependencyService.Get<SOLSARANetwork>().GetCurrentLinkSpeed() >= 10)
						{
							// The login page replaces this one, so scans no longer reach it.
							DependencyService.Get<SOLSARANetwork>().ScanChanged -= OnScanChanged;
							app.ShowLoginPage();
						}
						else
						{
							await this.DisplayAlert(
									SelvaLix.Resx.AppResources.PopupProblemConnect,
								SelvaLix.Resx.AppResources.PopupMessage3 + "\n" + SelvaLix.Resx.AppResources.PopupMessage4,
									SelvaLix.Resx.AppResources.PopupOK
								);

							DependencyService.Get<ICloseManager>().Close();
						}
					}

					app.Hideload();
					app = null;
				}

				((ListView)sender).SelectedItem = null;
			}
		}


		void OnScanChanged(object sender, EventArgs e)
		{
			var items = DependencyService.Get<SOLSARANetwork>().GetSOLSARAList();

			// When nothing is found, the list stays cleared and ItemsSource stays null, as
			// ScanSOLSARA left them.
			if (items.Count > 0)
			{
				foreach (var item in items)
				{
					this._WiFiList.Add(item);
				}

				listViewSOLSARA.ItemsSource = _WiFiList;
			}

			activityIndicator.IsRunning = false;
			_IsScan = false;
		}

		void ScanSOLSARA()
		{
			if (switchWiFi.IsToggled && !_IsScan)
			{
				_WiFiList.Clear();
				listViewSOLSARA.ItemsSource = null;
				DependencyService.Get<SOLSARANetwork>().ScanSOLSARAList();
				activityIndicator.IsRunning = true;

				_IsScan = true;
			}
		}
	}
}
