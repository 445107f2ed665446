/*
 * Sets up the app's culture, its first page and what kind of device it is talking to. The
 * constructor restores a saved language index from a stored file and picks the resource culture
 * from that index or from the device. It then chooses the login page or the list page by platform
 * and by the INetwork check. SetInitInfo sorts the device's product name, version and serial
 * number into the three read-only properties. Once RegisterHandler subscribes them, connectivity
 * events close the app unless the connection passes the Wi-Fi and INetwork checks. Showload and
 * Hideload share a flag.
 */
using System;
using System.IO;
using System.Linq;
using Acr.UserDialogs;
using SelvaLix.Resx;
using Plugin.Connectivity;
using Plugin.FilePicker;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvaLix
{
    public partial class App : Application
    {
        bool _bIsLoaded = false;
        /// <summary>
        /// -1 means no language was saved. The constructor and SetLanguage replace it with an
        /// index, and any value of zero or more makes the constructor take the culture from
        /// TranslateExtension instead of the device.
        /// </summary>
        private int _language = -1;
        public RESTService _restServer;
        public CategoryPage _categoryPage;
        public InitInfoViewModel _initInfo;

        public enum MProduct
        {
            UNKNOWN = 0,
            M9_OLD = 1,
            M9_NEW,
            M5P
        }

        public enum MType
        {
            UNKNOWN = 0,
            M9_ADI = 0x90,
            M9_KOREA,
            M9_CHINA,
            M9_ETC,
            M5P_KOREA = 'S',            //0x53
            M5P_CLARION,
            M5P_CLARION_EXPORT,
            M5P_CHINA,
        }

        public enum MLang
        {
            UNKNOWN = 0,
            KO = 1,
            EN,
            CH,
            ES,
            JP,
            HE

        }

        public MProduct _MProduct { get; private set; }
        public MType _MType { get; private set; }
        public MLang _MLang { get; private set; }

        public static RootPage RootPage;
        public static NavigationPage NavigationPage { get; private set; }
        public static bool MenuIsPresented
        {
            get { return RootPage.IsPresented; }
            set { RootPage.IsPresented = value; }
        }

        public void SetGesture(bool enable)
        {
            RootPage.IsGestureEnabled = enable;
        }

        public App()
        {
            InitializeComponent();

            // Field initializers run before the constructor body, so urlServer already holds its
            // value here.
            _restServer = new RESTService(urlServer, UserDialogs.Instance);

            string[] langPath = SFileManager.GetFiles();
            // Only the first returned file is checked. Its name without extension must start with
            // HEADER followed by "0", and a name shorter than five characters makes Substring
            // throw.
            if(langPath.Length > 0 && Path.GetFileNameWithoutExtension(langPath[0]).Substring(0,5) == SFileManager.HEADER + 0)
            {
                string strLanguage = SFileManager.LoadTxt("0");
                if(strLanguage != "")
                {
                    // int.Parse throws if the stored text is not a whole number, while an empty
                    // file leaves _language at -1.
                    _language = int.Parse(strLanguage);
                    new TranslateExtension().SetLanguage(_language);
                }                
            }            

            if(_language >= 0)
            {
                AppResources.Culture = new TranslateExtension().GetCultureInfo();
            }
            else
            {
                AppResources.Culture = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
            }            

            // On platforms other than iOS and Android no MainPage is assigned here.
            if (Device.RuntimePlatform == "iOS")
            {             
                ShowLoginPage();                
            }
            else if (Device.RuntimePlatform == "Android")
            {                
                if (DependencyService.Get<INetwork>().GetIsSOLSARA())
                {
                    ShowLoginPage();
                }
                else
                {
                    ShowSOLSARAListPage();
                }
            }
       }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
        public void ShowLoginPage()
        {
            MainPage = new LoginPage();
            _bIsLoaded = true;           
        }

        public void ShowSOLSARAListPage()
        {           
            MainPage = new SOLSARAListPage();        
            _bIsLoaded = false;
        }


       /// <summary>
       /// Builds a new master-detail shell on each call, with the menu as master and a navigation
       /// stack rooted at a new CategoryPage as detail. The Popped handler is added to the new
       /// NavigationPage, so repeated calls do not stack handlers on one instance.
       /// </summary>
       public void ShowMainPage()
       {
            MenuPage menuPage = new MenuPage();
            _categoryPage = new CategoryPage();
            NavigationPage = new NavigationPage(_categoryPage);
            RootPage = new RootPage();
            RootPage.Master = menuPage;
            RootPage.Detail = NavigationPage;
            MainPage = RootPage;
            NavigationPage.Popped += _categoryPage.OnPopped;
            _bIsLoaded = true;
        }
   
        /// <summary>
        /// Each call adds another subscription to both events, so calling it twice runs
        /// OnConnectivityChanged twice per change.
        /// </summary>
        public void RegisterHandler()
        {
            CrossConnectivity.Current.ConnectivityChanged += OnConnectivityChanged;
            CrossConnectivity.Current.ConnectivityTypeChanged += OnConnectivityTypeChanged;
        }

        public void OnDefaultValue()
        {           
        }

        public InitInfoViewModel GetInitInfo()
        {
            return _initInfo;
        }
        public void SetInitInfo(InitInfoViewModel initInfo)
        {

            _initInfo = initInfo;

            //product
            if (_initInfo.ProductName == "SOLSARA-9")
            {
                // Only a three-part version is classified. For example, "1.0" splits into two
                // parts and gives UNKNOWN.
                string[] subver = _initInfo.Version.Split('.');
                if (subver.Length == 3)
                {
                    _MProduct = MProduct.M9_OLD;

                    // Convert.ToInt16 throws for a non-numeric part or a value above 32767.
                    int major = Convert.ToInt16(subver[0]);
                    int minor = Convert.ToInt16(subver[1]);
                    int patch = Convert.ToInt16(subver[2]);

                    // Versions from 0.3.52 upward count as new. So 0.3.52 and 0.4.0 give M9_NEW,
                    // while 0.3.51 stays M9_OLD.
                    if ((major > 0) || (major == 0 && (minor > 3 || (minor == 3 && patch >= 52))))
                    {
                        _MProduct = MProduct.M9_NEW;
                    }
                }
                else
                {
                    _MProduct = MProduct.UNKNOWN;
                }
            }
            else if (_initInfo.ProductName == "SOLSARA-5P")
            {
                // Any other product name leaves _MProduct as it was, which is UNKNOWN before the
                // first assignment.
                _MProduct = MProduct.M5P;
            }            

           //type
            byte platform = Convert.ToByte(_initInfo.SerialNumber.Substring(0, 2), 16);
            // The first two serial characters are read as hex, so a serial starting "91" gives
            // 0x91 and M9_KOREA. A prefix that is not hex makes Convert.ToByte throw.
            if (platform == 0x90)
            {
                _MType = MType.M9_ADI;
            }
            else if (platform == 0x91)
            {
                _MType = MType.M9_KOREA;
            }
            else if (platform == 0x92)
            {
                _MType = MType.M9_CHINA;
            }
            else if (platform == 0x93)
            {
                _MType = MType.M9_ETC;
            }
            else if (platform == 0x53)
            {
                _MType = MType.M5P_KOREA;
            }
            else if (platform == 0x54)
            {
                _MType = MType.M5P_CLARION;
            }
            else if (platform == 0x55)
            {
                _MType = MType.M5P_CLARION_EXPORT;
            }
            else if (platform == 0x56)
            {
                _MType = MType.M5P_CHINA;
            }
            else
            {
                _MType = MType.UNKNOWN;
            }

            //언어
            string language = _initInfo.SerialNumber.Substring(8, 2);
            // The characters at positions 8 and 9 of the serial pick the language, so the serial
            // needs at least ten characters. The match is case-sensitive, so "ko" gives UNKNOWN.
            if (language == "KO")
            {
                _MLang = MLang.KO;
            }
            else if (language == "EN")
            {
                _MLang = MLang.EN;
            }
            else if (language == "CH")
            {
                _MLang = MLang.CH;
            }
            else if (language == "ES")
            {
                _MLang = MLang.ES;
            }
            else if (language == "JP")
            {
                _MLang = MLang.JP;
            }
            else if (language == "HE")
            {
                _MLang = MLang.HE;
            }
            else
            {
                _MLang = MLang.UNKNOWN;
            }
        }

        public string urlImage = "http://10.0.1.1/";
        public string urlServer = "http://10.0.1.1/kiwi/";

        public void OnConnectivityTypeChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityTypeChangedEventArgs e)
        {
        }

         public void OnConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {        
            ConnectivityChanged(e.IsConnected);       
        }        

        /// <summary>
        /// The app stays open only when it is connected, Wi-Fi is among the connection types and
        /// INetwork reports true. Every other change ends with ICloseManager closing the app.
        /// </summary>
        private async void ConnectivityChanged(bool bConnected)
        {
            if (bConnected)
            {
                if (CrossConnectivity.Current.ConnectionTypes.Contains(Plugin.Connectivity.Abstractions.ConnectionType.WiFi))
                {
                    if (DependencyService.Get<INetwork>().GetIsSOLSARA())
                    {
                        return;
                    }
                }
            }
                        
            if (Device.RuntimePlatform == "iOS")
            {
                // The alert is awaited, so on iOS the app closes only after the user dismisses it.
                // The Android toast is not awaited, so Close follows at once.
                await Current.MainPage.DisplayAlert(AppResources.PopupExit, AppResources.PopupMessage1 + "\n" + AppResources.PopupMessage2, AppResources.PopupOK);                                
            }
            else if (Device.RuntimePlatform == "Android")
            {
                SToast.ShortMessage(AppResources.PopupMessage1);                
            }
            // Platforms other than iOS and Android reach this line directly, with no message
            // shown.
            DependencyService.Get<ICloseManager>().Close();
        }

        /// <summary>
        /// Each call shows the dialog and sets the flag. After two Showload calls, the first
        /// Hideload clears the flag and the second one does nothing.
        /// </summary>
        public void Showload()
        {            
            UserDialogs.Instance.ShowLoading("loading...");
            _bLoading = true;
        }
        private Boolean _bLoading = false;
        public void Hideload()
        {
            // Cleared here, so each Showload is hidden once.
            if(_bLoading)
            {
                UserDialogs.Instance.HideLoading();              
                _bLoading = false;
            }
        }

        /// <summary>
        /// Returns -1 when no language was saved or set.
        /// </summary>
        public int GetLanguage()
        {
            return _language;
        }

        /// <summary>
        /// Only stores the index. It neither changes AppResources.Culture nor writes the file that
        /// the constructor reads.
        /// </summary>
        public void SetLanguage(int lang)
        {
            _language = lang;
        }
    }
}
