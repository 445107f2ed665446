using Xamarin.Forms;

namespace SelvaLix
{
    /// <summary>
    ///  Root menu for the use with a Master Detail Page
    ///</summary>
    public partial class RootPage : MasterDetailPage
    {
        public RootPage()
		{
			InitializeComponent();
            // Shows the menu beside the detail in landscape and as a sliding panel in portrait.
            MasterBehavior = MasterBehavior.SplitOnLandscape;
        }
    }
}
