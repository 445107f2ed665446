// Stand-in for the SOLSARA unit (see the README). It keeps the unit's state in memory,
// starting from defaults (defaults.json, which settings can change); reads return that state,
// writes change it, and a body that does not parse is a failure. It listens on 127.0.0.1 and
// answers the requests that come to it as an HTTP proxy (request line http://10.0.1.1/...),
// so the app keeps its own addresses. Frames are a blank placeholder image, sounds an empty
// one; a part of the state set to null is answered with an empty body.
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace SelvaLix.Unit
{
    public class Unit
    {
        public const int DefaultPort = 8470;
        const string Success = "{\"Result\":\"success\"}";
        const string Failure = "{\"Result\":\"fail\"}";

        static readonly Dictionary<string, Func<JsonObject, JsonNode>> Reads = new Dictionary<string, Func<JsonObject, JsonNode>>
        {
            ["getInitInfo.php"] = s => s["InitInfo"],
            ["getDate.php"] = s => new JsonObject { ["Date"] = s["Date"].DeepClone() },
            ["getConfig.php"] = s => s["Config"],
            ["getGuideLine.php"] = s => s["GuideLine"],
            ["getCameraImageInfoForWiFi.php"] = s => s["CameraImageInfo"],
            ["getSOLSARASoundListForWiFi.php"] = s => s["SoundList"],
            ["getVehicleData.php"] = s => s["VehicleData"],
            ["getSpeedFactor.php"] = s => new JsonObject { ["Factor"] = s["SpeedFactor"].DeepClone() },
            ["getRpmFactor.php"] = s => new JsonObject { ["Factor"] = s["RpmFactor"].DeepClone() },
        };

        /// <summary>The config part each section write replaces, by the key its body is wrapped in.</summary>
        static readonly Dictionary<string, string> SectionWrites = new Dictionary<string, string>
        {
            ["setVehicleConfig.php"] = "Vehicle",
            ["setSOLSARAConfig.php"] = "SOLSARA",
            ["setSetting.php"] = "Setting",
        };

        static readonly Dictionary<string, string> GpioInputs = new Dictionary<string, string>
        {
            ["setGpioSpeed.php"] = "Speed",
            ["setGpioLeftSignal.php"] = "LeftSignal",
            ["setGpioRightSignal.php"] = "RightSignal",
            ["setGpioBrakeSignal.php"] = "Brake",
            ["setGpioRpm.php"] = "RPM",
        };

        static readonly Dictionary<string, string> Reversals = new Dictionary<string, string>
        {
            ["reverseLeftSignal.php"] = "LeftSignal",
            ["reverseRightSignal.php"] = "RightSignal",
            ["reverseGpioBrakeSignal.php"] = "Brake",
        };

        readonly JsonObject _defaults;
        WebApplication _web;

        public Unit(JsonObject defaults)
        {
            _defaults = defaults;
            Reset();
        }

        public JsonObject State { get; private set; }
        /// <summary>Paths (such as "getDate.php") answered with an error, as a unit that fails them.</summary>
        public HashSet<string> Failing { get; } = new HashSet<string>();
        /// <summary>Each request taken, as "METHOD path".</summary>
        public List<string> Requests { get; } = new List<string>();
        public int Port { get; private set; }

        public static JsonObject LoadDefaults(string file = null) =>
            JsonNode.Parse(File.ReadAllText(file ?? Path.Combine(AppContext.BaseDirectory, "defaults.json"))).AsObject();

        public void Reset()
        {
            lock (this)
                State = (JsonObject)_defaults.DeepClone();
        }

        /// <summary>Listens on 127.0.0.1 at the port (0: any free one).</summary>
        public async Task StartAsync(int port)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseKestrel(o => o.Listen(IPAddress.Loopback, port));
            _web = builder.Build();
            _web.Run(Handle);
            await _web.StartAsync();
            var address = _web.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            Port = new Uri(address).Port;
        }

        public Task StopAsync() => _web.StopAsync();

        /// <summary>Ends when the server stops (also on SIGTERM or Ctrl+C).</summary>
        public Task Stopped => _web.WaitForShutdownAsync();

        async Task Handle(HttpContext context)
        {
            var path = context.Request.Path.Value.TrimStart('/');
            var name = path.StartsWith("kiwi/") ? path.Substring("kiwi/".Length) : path;
            lock (Requests)
                Requests.Add(context.Request.Method + " " + name);

            if (name == "image_front.jpg" || name == "image_rear.jpg")
            {
                context.Response.ContentType = "image/jpeg";
                await context.Response.SendFileAsync(Path.Combine(AppContext.BaseDirectory, "blank.jpg"));
                return;
            }

            string reply;
            if (Failing.Contains(name))
                reply = null;
            else if (name.StartsWith("sound/"))
            {
                context.Response.ContentType = "audio/mpeg";
                return;
            }
            else if (HttpMethods.IsGet(context.Request.Method) && Reads.TryGetValue(name, out var read))
                lock (this)
                    reply = read(State)?.ToJsonString() ?? "";
            else if (HttpMethods.IsPost(context.Request.Method))
                reply = await Write(name, context.Request) ? Success : Failure;
            else
            {
                context.Response.StatusCode = 404;
                return;
            }

            if (reply == null)
            {
                context.Response.StatusCode = 500;
                reply = Failure;
            }
            context.Response.ContentType = "application/json";
            await context.Response.WriteAsync(reply);
        }

        async Task<bool> Write(string name, HttpRequest request)
        {
            if (name == "uploadVehicleFile.php" || name == "updateFirmware.php")
            {
                if (!request.HasFormContentType)
                    return false;
                var file = (await request.ReadFormAsync()).Files["File"];
                if (file == null)
                    return false;
                lock (this)
                    State["Uploads"].AsArray().Add(new JsonObject { ["Path"] = name, ["FileName"] = file.FileName, ["Size"] = file.Length });
                return true;
            }

            var body = await new StreamReader(request.Body).ReadToEndAsync();
            lock (this)
            {
                if (SectionWrites.TryGetValue(name, out var section))
                    return Take(body, section, part => State["Config"][section] = part);
                if (name == "setDate.php")
                    return Take(body, "Date", part => State["Date"] = part);
                if (name == "setGPIO.php" || name == "setGPS.php")
                    return Take(body, null, part => State[name == "setGPIO.php" ? "GPIO" : "GPS"] = part);
                if (GpioInputs.TryGetValue(name, out var input))
                {
                    State["Inputs"][input] = "GPIO";
                    return true;
                }
                if (Reversals.TryGetValue(name, out var signal))
                {
                    State["VehicleData"][signal] = !State["VehicleData"][signal].GetValue<bool>();
                    return true;
                }
                switch (name)
                {
                    case "adjustSpeedFactor.php":
                        return Calibrate("SpeedFactor", "Speed", 40);
                    case "adjustRpmFactor.php":
                        return Calibrate("RpmFactor", "RPM", 1000);
                    case "complete.php":
                        return Count("Completed");
                    case "testVibration.php":
                        return Count("Vibrations");
                    case "reverseCameraPosition.php":
                        State["CameraReversed"] = !State["CameraReversed"].GetValue<bool>();
                        return true;
                    case "init.php":
                        Reset();
                        return true;
                }
            }
            return false;
        }

        /// <summary>Takes a JSON object body, or the object under its key; anything else fails.</summary>
        static bool Take(string body, string key, Action<JsonNode> store)
        {
            JsonNode node;
            try
            {
                node = JsonNode.Parse(body);
            }
            catch (System.Text.Json.JsonException)
            {
                return false;
            }
            var part = key == null ? node as JsonObject : (node as JsonObject)?[key] as JsonObject;
            if (part == null)
                return false;
            store(part.DeepClone());
            return true;
        }

        /// <summary>Calibration: the factor is scaled so that the present reading becomes the reference value.</summary>
        bool Calibrate(string factor, string reading, int reference)
        {
            var value = State["VehicleData"][reading].GetValue<int>();
            if (value <= 0)
                return false;
            State[factor] = State[factor].GetValue<int>() * reference / value;
            State["VehicleData"][reading] = reference;
            return true;
        }

        bool Count(string counter)
        {
            State[counter] = State[counter].GetValue<int>() + 1;
            return true;
        }
    }
}
