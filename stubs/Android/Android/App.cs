// Stand-in for Android.App: the activity the app runs in and the application context.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        public Window Window { get; } = new Window();
        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>What Android does when it starts the activity.</summary>
        public void PerformCreate(Bundle savedInstanceState)
        {
            // Xamarin.Android's Application.Context is the app's Application object, but this stub
            // makes the started activity itself the context.
            Application.Context = this;
            OnCreate(savedInstanceState);
        }

        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// This stops the whole stub main thread, while on Android Finish only ends this activity.
        /// </summary>
        public void Finish() => StandIn.MainThread.Quit();

        public void FinishAffinity() => Finish();
    }

    public static class Application
    {
        public static Context Context { get; internal set; }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    /// <summary>Names the app's generated Resource class, as Xamarin.Android's designer file does.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) => FullName = fullName;
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }
}

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        readonly string _name;

        Locale(string name) => _name = name;

        /// <summary>The phone's locale, from the current culture ("en_US" when it names none).</summary>
        public static Locale Default
        {
            get
            {
                var name = System.Globalization.CultureInfo.CurrentCulture.Name;
                return new Locale(name == "" ? "en_US" : name.Replace('-', '_'));
            }
        }

        public override string ToString() => _name;
    }
}
