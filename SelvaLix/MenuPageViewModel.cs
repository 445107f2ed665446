/*
 * Backs the menu page's three commands: firmware update, factory reset and preset navigation.
 * Firmware update reads the device's product name and version from the REST server, lets the user
 * pick a package file, checks its name and version against the device, and uploads it after
 * confirmation. A successful upload or any factory reset attempt closes the app through
 * ICloseManager. Success also hides the side menu via App.MenuIsPresented.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Forms;

using Newtonsoft.Json.Linq;
using Acr.UserDialogs;
using Plugin.FilePicker;
using Plugin.Connectivity;

using SelvaLix.Resx;

namespace SelvaLix
{
	/// <summary>
	/// MenuPage ViewModel
	/// </summary>
	public class MenuPageViewModel
	{
		/// <summary>
		/// Exposed for binding; MenuPage sets this view model as its BindingContext.
		/// </summary>
		public ICommand CommandFirmwareUpdate { get; set; }
		public ICommand CommandDefaultValue { get; set; }
		public ICommand CommandPreset { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SelvaLix.MenuPageViewModel"/>
		/// </summary>
		public MenuPageViewModel()
		{
			CommandFirmwareUpdate = new Command(OnCmdFirmwareUpdate);
			CommandDefaultValue = new Command(OnCmdDefaultValue);
			CommandPreset = new Command(OnCmdPreset);
		}

		private async void OnCmdFirmwareUpdate(object obj)
		{
			// Fetches fresh init info from the server instead of the cached App.GetInitInfo copy
			// MenuPage uses.
			InitInfoViewModel initInfoVM = await ((App)Application.Current)._restServer.getAsyncInitInfo();
			if (await FirmwareUpdate(initInfoVM.ProductName, initInfoVM.Version))
				App.MenuIsPresented = false;
		}

		private async void OnCmdDefaultValue(object obj)
		{
			// Nothing is sent unless the user confirms.
			var bSel = await Application.Current.MainPage.DisplayAlert(AppResources.PopupFactoryReset, AppResources.PopupMessage33 + "\n" + AppResources.PopupMessage34, AppResources.PopupOK, AppResources.PopupCancel);
			if (bSel == true) {
				var bRes = await ((App)Application.Current)._restServer.setAsyncFactoryReset();
				if (bRes)
				{
					App.MenuIsPresented = false;
					if (Device.RuntimePlatform == "iOS") {
						await Application.Current.MainPage.DisplayAlert(AppResources.PopupExit, AppResources.PopupMessage35 + "\n" + AppResources.PopupMessage2, AppResources.PopupOK);
					}
					else if (Device.RuntimePlatform == "Android") {
						SToast.ShortMessage(AppResources.PopupMessage36);
					}
					// The app is closed after either reset outcome; on iOS only after the alert is
					// dismissed.
					DependencyService.Get<ICloseManager>().Close();
				}
				else
				{
					SToast.ShortMessage(AppResources.PopupMessage37);
					DependencyService.Get<ICloseManager>().Close();
				}
			} else {
				;	// Nothing to do
			}
		}

		private void OnCmdPreset(object obj)
		{
			// Removes the top page before pushing, so PresetPage replaces it instead of stacking
			// on it.
			App.NavigationPage.Navigation.PopAsync();
			App.NavigationPage.Navigation.PushAsync(new Pages.PresetPage());
			App.MenuIsPresented = false;
		}

		private async Task<bool> FirmwareUpdate(string productName, string version)
		{
			var bRet = false;
			try {
				// A null result (no file chosen) skips every check and returns false without an
				// alert.
				var fileData = await CrossFilePicker.Current.PickFile();
				if (fileData != null) {
					// An empty file gets its own alert, distinct from the invalid-name alert.
					if (0 < fileData.DataArray.Length) {
						var strName = fileData.FileName;
						// Falls back to the path when no file name is reported;
						// GetFileNameWithoutExtension below strips any directories.
						if (strName == "")
							strName = fileData.FilePath;
						var strExt = Path.GetExtension(strName);
						strName = Path.GetFileNameWithoutExtension(strName);
						// Names of 11 characters or fewer are rejected at once. A product name
						// longer than the file name makes Substring throw, which also ends in the
						// invalid-file alert.
						if (11 < strName.Length) {
							var app = (App)Application.Current;
							int iPrdLen = productName.Length;
							// The file name must start with the device's product name, and the
							// extension must begin with ".pkg"; anything else shows the
							// invalid-file alert.
							if (strName.Substring(0, iPrdLen).StartsWith(productName) && 4 <= strExt.Length && strExt.Substring(0, 4).StartsWith(".pkg")) {
								// The version is whatever follows the prefix plus one separator
								// character, e.g. "SOLSARA-9", one separator, then "1.2.3".
								var strVer = strName.Substring(iPrdLen + 1, strName.Length - (iPrdLen + 1));
								var strArry = strVer.Split('.');
								var strVerArry = version.Split('.');
								// Each version is packed as major*10000 + minor*100 + patch, so
								// "1.2.3" becomes 10203. A part of 100 or more spills into the
								// next field, and fewer than three parts throws (see the catch).
								int iVer = Convert.ToInt32(strVerArry[0]) * 10000 + Convert.ToInt32(strVerArry[1]) * 100 + Convert.ToInt32(strVerArry[2]);
								int iUploadVer = Convert.ToInt32(strArry[0]) * 10000 + Convert.ToInt32(strArry[1]) * 100 + Convert.ToInt32(strArry[2]);
								// Only an older package is refused; an equal version may be
								// reinstalled. With device 1.2.3 (10203), file 1.2.0 (10200) is
								// refused and file 1.3.0 (10300) proceeds.
								if (iVer > iUploadVer) {
									await Application.Current.MainPage.DisplayAlert(AppResources.PopupFWUpdate, AppResources.PopupMessage38, AppResources.PopupOK);
								}
								else {
									bool bInstall = await Application.Current.MainPage.DisplayAlert(AppResources.PopupFWUpdate, AppResources.PopupCurrentVersion + version + "\n" + AppResources.PopupFileVersion + strName.Substring(iPrdLen + 1, strName.Length - (iPrdLen + 1)) + "\n" + AppResources.PopupMessage39, AppResources.PopupOK, AppResources.PopupCancel);
									if (bInstall) {
										// The upload runs on the thread pool and writes its result
										// into the captured bRet. The continuation runs whatever
										// the outcome, and awaiting it ensures bRet is set before
										// the method returns.
										await Task.Run(async () =>
										{
											// Uploaded as name + ".pkg", so an extension such as
											// ".pkg2" is sent as ".pkg".
											bRet = await app._restServer.setAsyncUpload(strName + ".pkg", fileData.FilePath, fileData.DataArray);
										}).ContinueWith(result =>
										{
											// change to main thread
											Device.BeginInvokeOnMainThread(async () => {
												// The result alerts are only posted to the main
												// thread and not awaited, so the method may return
												// before they appear.
												if (bRet)
												{
													if (Device.RuntimePlatform == "iOS") {
														await Application.Current.MainPage.DisplayAlert(AppResources.PopupFWUpdate, AppResources.PopupMessage40 + "\n" + AppResources.PopupMessage2, AppResources.PopupOK);
													}
													else if (Device.RuntimePlatform == "Android") {
														SToast.ShortMessage(AppResources.PopupMessage40);
													}
													DependencyService.Get<ICloseManager>().Close();
												}
												else {
													// On failure the app stays open.
													SToast.ShortMessage(AppResources.PopupMessage41);
												}
											});
										});
									}
								}
							}
							else {
								await Application.Current.MainPage.DisplayAlert(AppResources.PopupFWUpdate, AppResources.PopupMessage43 + "\n" + AppResources.PopupMessage15, AppResources.PopupOK);
							}
						}
						else {
							await Application.Current.MainPage.DisplayAlert(AppResources.PopupFWUpdate, AppResources.PopupMessage43 + "\n" + AppResources.PopupMessage15, AppResources.PopupOK);
						}
					}
					else {
						await Application.Current.MainPage.DisplayAlert(AppResources.PopupFWUpdate, AppResources.PopupMessage42 + "\n" + AppResources.PopupMessage15, AppResources.PopupOK);
					}
				}
			}
			catch {
				// A version in the file name that is not three numbers is not a firmware file.
				await Application.Current.MainPage.DisplayAlert(AppResources.PopupFWUpdate, AppResources.PopupMessage43 + "\n" + AppResources.PopupMessage15, AppResources.PopupOK);
			}
			// True only after a confirmed, successful upload; refusal, cancellation and invalid
			// files return false.
			return bRet;
		}
	}
}
