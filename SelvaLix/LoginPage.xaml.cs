/*
 * Drives the login screen for a device reached through the app's REST server. The constructor
 * starts Init, which keeps the login button disabled until device info arrives. On a good reply
 * Init fills the labels, picks a language from the app or the device culture, and passes the info
 * to App. On a failed reply, or a product name not starting with SOLSARA, it alerts and closes the
 * app. A matching login saves and applies the chosen language before showing the main page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvaLix {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class LoginPage : ContentPage {

		/// <summary>
		/// Keeps the task from Init; the constructor stores it without awaiting, so the page
		/// appears before the server replies.
		/// </summary>
		readonly Task _initialTask;

		public LoginPage ()
		{
			InitializeComponent();
			// Must follow InitializeComponent because Init uses the named controls; it runs
			// synchronously up to its first await.
			_initialTask = Init();
		}

		#region 버튼이벤트

		//버튼 로그인 클릭
		void OnbtnLoginClicked(object sender, EventArgs args){

				
			if (etyName.Text =="admin" && etyPassword.Text =="12345")
			{
				var BackupLanguage = pickerLanguage.SelectedIndex.ToString();
				// The picker index is stored as text under key "0", deleted first and then saved.
				SFileManager.DeleteTxt("0");
				SFileManager.SaveTxt("0", BackupLanguage);


				var translateExtension = new TranslateExtension();
				translateExtension.SetLanguage(pickerLanguage.SelectedIndex);

				// The culture is read back through a fresh TranslateExtension, so SetLanguage above
				// must take effect beyond its own instance.
				Resx.AppResources.Culture = new TranslateExtension().GetCultureInfo();
				((App)Application.Current).ShowMainPage();
			}
			else
			{
				SToast.ShortMessage(Resx.AppResources.PopupMessage5);
			}
        }
		#endregion

		async Task Init(){
			btnLogin.IsEnabled = false;

			App app = (App)Application.Current;

			// Login stays disabled while this call is pending.
			InitInfoViewModel initInfo = await app._restServer.getAsyncInitInfo ();

			if (initInfo.Result) {
                
				// A missing name, or one that does not begin with SOLSARA (a shorter one too), is
				// refused.
				if (initInfo.ProductName==null || !initInfo.ProductName.StartsWith ("SOLSARA")) {
					await DisplayAlert (Resx.AppResources.PopupOK, Resx.AppResources.PopupMessage6, Resx.AppResources.PopupOK);
					DependencyService.Get<ICloseManager> ().Close ();
				}
			
				lalProductName.Text = initInfo.ProductName;
				lalSerialNumber.Text = initInfo.SerialNumber;

				lalFirmwareVersion.Text = initInfo.Version;
				pickerLanguage.SelectedIndex = app.GetLanguage ();
				// A negative index means App gave no language, so the device culture decides.
				if (pickerLanguage.SelectedIndex < 0) {
					InitLanguage();
				}
				btnLogin.IsEnabled = true;
				app.SetInitInfo (initInfo);
				app.RegisterHandler ();
			} else {
				// Both messages are joined with a newline in one alert, then the app closes.
				await DisplayAlert (Resx.AppResources.PopupOK, Resx.AppResources.PopupMessage7 + "\n" + Resx.AppResources.PopupMessage4, Resx.AppResources.PopupOK);
				DependencyService.Get<ICloseManager> ().Close ();
			}
		}
			

		void InitLanguage(){
			var provider = DependencyService.Get<ILocalize>();

			var culture = provider.GetCurrentCultureInfo();

			// Only the culture's first two letters count: "ja-JP" gives "ja" and index 3, and any
			// language not listed gives 0.
			if (culture.ToString().Substring(0, 2).Equals("ko"))
				pickerLanguage.SelectedIndex = 1;
			else if (culture.ToString().Substring(0, 2).Equals("zh"))
				pickerLanguage.SelectedIndex = 2;
			else if (culture.ToString().Substring(0, 2).Equals("ja"))
				pickerLanguage.SelectedIndex = 3;
			else if (culture.ToString().Substring(0, 2).Equals("es"))
				pickerLanguage.SelectedIndex = 4;
			else if (culture.ToString().Substring(0, 2).Equals("tr"))
				pickerLanguage.SelectedIndex = 5;
			else
				pickerLanguage.SelectedIndex = 0;

			var translateExtension = new TranslateExtension();
			translateExtension.SetLanguage(pickerLanguage.SelectedIndex);
		}

		protected override bool OnBackButtonPressed()
		{

			// DisplayAlert is async but this override must return at once, so the dialog is queued
			// on the main thread.
			Device.BeginInvokeOnMainThread(async () => {
				if (await DisplayAlert(Resx.AppResources.PopupExit, Resx.AppResources.PopupMessage8, Resx.AppResources.PopupOK, Resx.AppResources.PopupCancel))
				{
					DependencyService.Get<ICloseManager>().Close();
				}
			});
			// Returning true blocks the default back action; the app closes only after the user
			// confirms.
			return true;
		}

		void pickerLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
		}
	}
}
