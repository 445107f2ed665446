using System;
using System.IO;
using Android.Media;
using Android.Net;

[assembly: Xamarin.Forms.Dependency(typeof(SelvaLix.Droid.AudioService))]
namespace SelvaLix.Droid
{
    /// <summary>
    /// Plays a sound file through a single MediaPlayer field. Each call releases the previous
    /// player first; a file that cannot be opened gives false.
    /// </summary>
    public class AudioService : IAudio
    {
        MediaPlayer _mediaPlayer;

        public AudioService(){}

        public bool PlayMp3File(string filePath)
        {
            _mediaPlayer?.Release();
            _mediaPlayer = MediaPlayer.Create(Android.App.Application.Context, Android.Net.Uri.Parse(filePath));
            if (_mediaPlayer == null)
                return false;
            _mediaPlayer.Start();
            return true;
        }

        public bool PlayWavFile(string filePath)
        {
            _mediaPlayer?.Release();
            _mediaPlayer = MediaPlayer.Create(Android.App.Application.Context, Android.Net.Uri.Parse(filePath));
            if (_mediaPlayer == null)
                return false;
            _mediaPlayer.Start();
            return true;
        }
    }
}
