// Stand-in for Android's start of an app: a fresh main thread, the app's private files folder,
// and the activity marked MainLauncher = true, created and started as Android does.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;

namespace StandIn
{
    public static class Launcher
    {
        /// <summary>Starts the app's launcher activity; filesDir is the app's private files folder.</summary>
        public static Activity Start(Assembly app, string filesDir)
        {
            Directory.CreateDirectory(filesDir);
            // What Environment.SpecialFolder.Personal gives the app.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", filesDir);
            var type = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            MainThread.Start();
            return MainThread.Invoke(() =>
            {
                var activity = (Activity)Activator.CreateInstance(type);
                activity.PerformCreate(null);
                return activity;
            });
        }
    }
}
