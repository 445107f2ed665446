// Stand-in for Android.Media: a player that shows the sound it plays on the screen.
using Android.Content;

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        Android.Net.Uri _uri;

        public static MediaPlayer Create(Context context, Android.Net.Uri uri) => new MediaPlayer { _uri = uri };

        public void Start() => StandIn.Screen.Show("sound: " + _uri);
    }
}
