/*
 * Implements IMessage for Android by showing each message as a toast on the application context;
 * the assembly Dependency attribute registers the class so DependencyService.Get<IMessage> can
 * find it.
 */
using Android.Widget;
using SelvaLix.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(MessageAndroid))]
namespace SelvaLix.Droid
{
    /// <summary>
    /// Shows the app's toasts as Android toasts.
    /// </summary>
    public class MessageAndroid : IMessage
    {
        public void LongAlert(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Long).Show();
        }

        public void ShortAlert(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short).Show();
        }
    }
}
