using Xamarin.Forms;

namespace SelvaLix
{
    /// <summary>
    /// The app's toast: hands the text to the platform's IMessage.
    /// </summary>
    public static class SToast
    {
        public static void ShortMessage(string text)
        {
            DependencyService.Get<IMessage>().ShortAlert(text);
        }
    }
}
