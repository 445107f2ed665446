using System;
using System.Net.Http;

using Xamarin.Forms;

using Newtonsoft.Json.Linq;
using Acr.UserDialogs;

namespace SelvaLix
{
	/// <summary>
	/// MenuPage
	/// </summary>
	public partial class MenuPage : ContentPage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SelvaLix.MenuPage"/> class.
		/// </summary>
		public MenuPage()
		{
			InitializeComponent();

			// create BindingContext
			BindingContext = new MenuPageViewModel();

			Init();
		}

		/// <summary>
		/// MenuPage initialize
		/// </summary>
		private void Init()
		{
			Title = "Menu";											// set title

			// The labels are filled once, when the page is built, so later changes to the device
			// info are not shown here.
			var initInfoVM = ((App)Application.Current).GetInitInfo();
			lalLoginId.Text = "admin";
			lalProductName.Text = initInfoVM.ProductName;
			lalSerialNumber.Text = initInfoVM.SerialNumber;
			lalFirmwareVersion.Text = initInfoVM.Version;
		}

	}
}
