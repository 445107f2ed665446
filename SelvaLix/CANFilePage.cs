using Xamarin.Forms;

namespace SelvaLix
{
    /// <summary>
    ///   This page shows the CAN file view that its Android renderer builds
    /// </summary>
    public class CANFilePage : ContentPage
    {
    }
}
