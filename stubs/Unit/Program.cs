// Stand-in for the SOLSARA unit, as a program: serves until stopped.
// Settings: --port N, --defaults FILE, --product NAME, --serial S, --version V, --no-rear.
using System.Text.Json.Nodes;

namespace SelvaLix.Unit
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var unit = await StartAsync(args);
            Console.WriteLine($"SOLSARA unit stand-in on 127.0.0.1:{unit.Port}");
            await unit.Stopped;
        }

        /// <summary>The value given after the setting's name in args, or null.</summary>
        public static string Setting(string[] args, string name) =>
            Array.IndexOf(args, name) is var i && i >= 0 && i + 1 < args.Length ? args[i + 1] : null;

        /// <summary>Starts a unit with the settings given in args.</summary>
        public static async Task<Unit> StartAsync(string[] args)
        {
            string Setting(string name) => Program.Setting(args, name);

            var defaults = Unit.LoadDefaults(Setting("--defaults"));
            var info = defaults["InitInfo"];
            info["ProductName"] = Setting("--product") ?? (string)info["ProductName"];
            info["SerialNumber"] = Setting("--serial") ?? (string)info["SerialNumber"];
            info["Version"] = Setting("--version") ?? (string)info["Version"];
            if (args.Contains("--no-rear"))
                defaults["CameraImageInfo"].AsObject().Remove("Rear");
            var unit = new Unit(defaults);
            await unit.StartAsync(int.Parse(Setting("--port") ?? Unit.DefaultPort.ToString()));
            return unit;
        }
    }
}
