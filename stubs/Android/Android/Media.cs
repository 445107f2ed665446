// Stand-in for Android.Media: a player that opens its sound as Android does (null when the
// file or address cannot be read) and shows the sound it plays on the screen.
using System.IO;
using System.Net.Http;
using Android.Content;

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        Android.Net.Uri _uri;

        public static MediaPlayer Create(Context context, Android.Net.Uri uri) => CanRead(uri.ToString()) ? new MediaPlayer { _uri = uri } : null;

        static bool CanRead(string source)
        {
            if (!source.StartsWith("http://") && !source.StartsWith("https://"))
                return File.Exists(source);
            try
            {
                using (var client = new HttpClient())
                    return client.GetAsync(source).GetAwaiter().GetResult().IsSuccessStatusCode;
            }
            catch (HttpRequestException)
            {
                return false;
            }
        }

        public void Start() => StandIn.Screen.Show("sound: " + _uri);

        /// <summary>The stand-in holds nothing native, so there is nothing to free.</summary>
        public void Release() { }
    }
}
