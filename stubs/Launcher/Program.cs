// Stand-in for the Android host's launcher: starts the SOLSARA unit's stand-in, then the app's
// MainLauncher activity on the Android stand-in, and runs until the app closes itself. Each
// line typed answers the alert ("accept" or "cancel"), prompt (its text; an empty line
// cancels) or file pick (a path) on the screen.
// Settings: --in-range SSID[,SSID...]   networks the phone sees
//           --connected SSID            the network the phone is on
//           --port N                    the unit stand-in's port on 127.0.0.1 (the app's HTTP goes there)
//           --files DIR                 the app's private files folder
//           and the unit's own settings (--product, --serial, --version, --no-rear, --defaults).
using System.Net;
using System.Net.Http;
using StandIn;

string Setting(string name) => SelvaLix.Unit.Program.Setting(args, name);

var unit = await SelvaLix.Unit.Program.StartAsync(args);
HttpClient.DefaultProxy = WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + unit.Port);

WiFi.SetUp(Setting("--connected"), (Setting("--in-range") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries));

var files = Setting("--files") ?? Path.Combine(Path.GetTempPath(), "selvalix", "files");
Launcher.Start(typeof(SelvaLix.Droid.MainActivity).Assembly, files);

new Thread(() =>
{
    string line;
    while ((line = Console.ReadLine()) != null)
        if (Screen.Waiting > 0)
            Screen.Answer(line == "" ? null : line);
}) { IsBackground = true }.Start();

await Task.WhenAny(MainThread.Ended, unit.Stopped);
await unit.StopAsync();
return MainThread.Crash == null ? 0 : 1;
