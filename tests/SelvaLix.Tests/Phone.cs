using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;
using StandIn;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelvaLix.Tests
{
    /// <summary>
    /// A phone for one test: each run is a new app process (its own copy of the app, Xamarin.Forms
    /// and the Android stand-in, as Android starts an app in a new process), beside a fresh
    /// stand-in of the unit. The body acts on the app's own pages as a user would.
    /// </summary>
    public class Phone
    {
        static readonly string[] AppAssemblies = { "SelvaLix", "SelvaLix.Droid", "Android.Stub", "SelvaLix.Tests", "Xamarin.Forms.Core", "Xamarin.Forms.Xaml", "Xamarin.Forms.Platform" };
        int _seen;

        public SelvaLix.Unit.Unit Unit { get; private set; }
        public string Files { get; private set; }

        /// <summary>Runs the body in a new app process; files is the app's private folder (kept across runs when given).</summary>
        public static void Run(Func<Phone, Task> body, string files = null, params string[] unitSettings)
        {
            var context = new AppProcess();
            var copy = context.LoadFromAssemblyPath(typeof(Phone).Assembly.Location);
            var method = copy.ManifestModule.ResolveMethod(body.Method.MetadataToken);
            var target = body.Target == null ? null : copy.GetType(body.Target.GetType().FullName).GetField("<>9").GetValue(null);
            var run = copy.GetType(typeof(Phone).FullName).GetMethod(nameof(RunHere), BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                ((Task)run.Invoke(null, new object[] { method, target, files ?? NewFolder(), unitSettings })).GetAwaiter().GetResult();
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public static string NewFolder() => Directory.CreateTempSubdirectory("selvalix-").FullName;

        static async Task RunHere(MethodInfo body, object target, string files, string[] unitSettings)
        {
            var phone = new Phone { Files = files };
            phone.Unit = await SelvaLix.Unit.Program.StartAsync(unitSettings.Concat(new[] { "--port", "0" }).ToArray());
            HttpClient.DefaultProxy = WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + phone.Unit.Port);
            try
            {
                await (Task)body.Invoke(target, new object[] { phone });
                Assert.Null(MainThread.Crash);
            }
            finally
            {
                if (!MainThread.Ended.IsCompleted)
                    MainThread.Quit();
                await phone.Unit.StopAsync();
            }
        }

        /// <summary>Starts the app with the phone on the given network (or on none) and the others in range.</summary>
        public void Start(string connected = null, params string[] inRange)
        {
            WiFi.SetUp(connected, inRange);
            Launcher.Start(typeof(SelvaLix.Droid.MainActivity).Assembly, Files);
        }

        public SelvaLix.App App => (SelvaLix.App)Application.Current;

        public CategoryPage Category => App._categoryPage;

        /// <summary>Starts on the unit's hotspot and waits until the login page has read the unit.</summary>
        public LoginPage StartAtLogin(string connected = "SOLSARA-9_0001")
        {
            Start(connected);
            WaitFor("page: LoginPage");
            var login = OnMain(() => (LoginPage)App.MainPage);
            WaitUntil(() => login.FindByName<Button>("btnLogin").IsEnabled);
            return login;
        }

        /// <summary>Starts on the unit's hotspot, logs in as admin and waits for the settings to load.</summary>
        public CategoryPage LogIn(string connected = "SOLSARA-9_0001")
        {
            var login = StartAtLogin(connected).FindByName<Button>("btnLogin");
            OnMain(() => login.SendClicked());
            WaitFor("page: CategoryPage");
            WaitUntil(() => Category._LastDate != null);
            return Category;
        }

        /// <summary>A tap on a row of a list.</summary>
        public void TapRow(ListView list, int index) => OnMain(() => list.NotifyRowTapped(index, null));

        /// <summary>A tap on a cell of a table, passed on as the platform does.</summary>
        public void Tap(Cell cell) => OnMain(() => ((ITableViewController)cell.Parent).Model.RowSelected(cell));

        public void Click(Button button) => OnMain(() => button.SendClicked());

        /// <summary>A toggle of the switch in a switch cell.</summary>
        public void Toggle(MSwitchCell cell, bool on) => OnMain(() => ((StackLayout)cell.View).Children.OfType<Switch>().Single().IsToggled = on);

        /// <summary>A menu item chosen (a toolbar item, or a row's context action).</summary>
        public void Choose(MenuItem item) => OnMain(() => ((IMenuItemController)item).Activate());

        /// <summary>Opens a category of the settings page (Vehicle 0, Camera 1, ADAS 2, DVR 3, FMS 4, ETC 5).</summary>
        public T OpenCategory<T>(int row) where T : Page
        {
            TapRow(OnMain(() => Category.FindByName<ListView>("lstCategory")), row);
            WaitFor("page: " + typeof(T).Name);
            return Current<T>();
        }

        /// <summary>Waits for the next screen line (after those already waited for) that starts with the text.</summary>
        public string WaitFor(string start, int seconds = 15)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                var lines = Screen.Lines;
                for (int i = _seen; i < lines.Length; i++)
                    if (lines[i].StartsWith(start, StringComparison.Ordinal))
                    {
                        _seen = i + 1;
                        return lines[i];
                    }
                if (MainThread.Ended.IsCompleted && !start.StartsWith("app closed"))
                    break;
                Thread.Sleep(20);
            }
            throw new TimeoutException($"no \"{start}\" on the screen:\n" + string.Join("\n", Screen.Lines.Skip(_seen)));
        }

        /// <summary>Waits until a condition read on the main thread holds.</summary>
        public void WaitUntil(Func<bool> condition, int seconds = 15)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!OnMain(condition))
            {
                if (DateTime.Now > until)
                    throw new TimeoutException("condition not met:\n" + string.Join("\n", Screen.Lines.Skip(_seen)));
                Thread.Sleep(20);
            }
        }

        /// <summary>Waits for the next alert, prompt or file pick and answers it.</summary>
        public string Answer(string question, string answer)
        {
            var line = WaitFor(question);
            Screen.Answer(answer);
            return line;
        }

        public T OnMain<T>(Func<T> function) => MainThread.Invoke(function);

        public void OnMain(Action action) => MainThread.Invoke(action);

        public void Back() => OnMain(() => ((SelvaLix.Droid.MainActivity)Android.App.Application.Context).OnBackPressed());

        public bool Closed => MainThread.Ended.Wait(TimeSpan.FromSeconds(15));

        public bool Running => !MainThread.Ended.Wait(TimeSpan.FromMilliseconds(500));

        public T Current<T>() where T : Page => OnMain(() => (T)App.NavigationPage.CurrentPage);

        sealed class AppProcess : AssemblyLoadContext
        {
            readonly string _folder = Path.GetDirectoryName(typeof(Phone).Assembly.Location);

            protected override Assembly Load(AssemblyName name) =>
                AppAssemblies.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(_folder, name.Name + ".dll")) : null;
        }
    }
}
