/*
 * Talks to a device's HTTP server by appending a PHP endpoint name to the base address given to
 * the constructor and sending one GET or POST, or a fixed chain of them. Results come back as a
 * deserialized view model, a bool or a count. Most methods first queue ShowLoading on the main
 * thread, run the request inside Task.Run, and queue HideLoading in a ContinueWith continuation.
 * Read methods parse the JSON reply with Newtonsoft.Json and usually set a Result flag on the
 * model; write methods count a reply as success when its text contains "success". Network and
 * parse errors are caught inside the methods, so callers learn of failure from the returned value.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.IO;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace SelvaLix
{
    /// <summary>
    /// Keeps only the base address, the dialog service and two get-only properties between calls;
    /// each request builds its own HttpClient, so methods share no connection state.
    /// </summary>
    public class RESTService
    {
        /// <summary>
        /// Shows and hides the loading overlay; most methods reach it through
        /// Device.BeginInvokeOnMainThread so it is touched on the UI thread.
        /// </summary>
        IUserDialogs _userDialogs;

        /// <summary>
        /// Timeout in milliseconds for the HttpClients that set it. A request still pending after
        /// 5000 ms is canceled, and that exception lands in the method's catch like any other
        /// failure.
        /// </summary>
        const int _TimeOut = 5000;
        /// <summary>
        /// Endpoint names are joined to this by plain string concatenation, so it must already end
        /// with a path separator for "getDate.php" and the others to form a valid address.
        /// </summary>
        string _strServerURL;

        public InitInfoViewModel InitInfo
        {
            get;
            private set;
        }
        public SettingsViewModel AllInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Stores both arguments as given without checking them; a wrong address only shows up
        /// later as failed requests.
        /// </summary>
        public RESTService(string URL, IUserDialogs userDialogs)
        {
            _strServerURL = URL;
            _userDialogs = userDialogs;
        }

        /// <summary>
        /// Probes the server by calling a long list of endpoints in order and returns true only if
        /// every one answers with a 2xx status. Reply bodies are read but their content is not
        /// checked. The POSTs are real commands, the same ones setAsyncVehicleModify sends, so
        /// running this test also performs them on the device.
        /// </summary>
        public async Task<bool> AsyncTest()
        {
            bool bRet = true;

            try
            {
                // One client serves every request in this method, so the 5000 ms timeout applies
                // to each request separately, not to the whole sequence.
                var client = new HttpClient();
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

                string URLInitInfo = _strServerURL + "getInitInfo.php";
                string URLVehicle = _strServerURL + "getVehicleData.php";
                string URLConfig = _strServerURL + "getConfig.php";
                string URLImage = _strServerURL + "getCameraImageInfo.php";
                string URLGuide = _strServerURL + "getGuideLine.php";
                string URLSound = _strServerURL + "getSOLSARASoundList.php";
                string URLDate = _strServerURL + "getDate.php";
                string URLTimezone = _strServerURL + "getTimezoneList.php";
                string URLState = _strServerURL + "getLastState.php";
                string URLSD = _strServerURL + "getSdCardState.php";

                string setVehicleSpeedGPIO = _strServerURL + "setGpioSpeed.php";
                string setVehicleSpeedAdjust = _strServerURL + "adjustSpeedFactor.php";
                string setVehicleSignalLeftGPIO = _strServerURL + "setGpioLeftSignal.php";
                string setVehicleSignalLeftAdjust = _strServerURL + "reverseLeftSignal.php";
                string setVehicleSignalRightGPIO = _strServerURL + "setGpioRightSignal.php";
                string setVehicleSignalRightAdjust = _strServerURL + "reverseRightSignal.php";
                string setVehicleBrakeGPIO = _strServerURL + "setGpioBrakeSignal.php";
                string setVehicleBrakeAdjust = _strServerURL + "reverseGpioBrakeSignal.php";
                string setVehicleRPMGPIO = _strServerURL + "setGpioRpm.php";
                string setVehicleRPMAdjust = _strServerURL + "adjustRpmFactor.php";

                string setDateURL = _strServerURL + "setDate.php";
                string setStopURL = _strServerURL + "disableNativeWebPage.php";
                string setPlayURL = _strServerURL + "enableNativeWebPage.php";
                string setExportURL = _strServerURL + "exportVehicleprofile.php";

                // GPIO Speed
                {
                    // A POST with a null body; these command endpoints take no payload.
                    var content = await client.PostAsync(setVehicleSpeedGPIO, null);
                    // Throws HttpRequestException on any non-2xx status, which skips all later
                    // requests and goes straight to the catch.
                    content.EnsureSuccessStatusCode();

                    var decoded = await content.Content.ReadAsStringAsync();

                    // speed factor adjust
                    content = await client.PostAsync(setVehicleSpeedAdjust, null);
                    content.EnsureSuccessStatusCode();

                    decoded = await content.Content.ReadAsStringAsync();
                }

                // GPIO Left Turn
                {
                    // Same two-step pattern as the speed block: first the GPIO endpoint, then its
                    // adjust or reverse endpoint.
                    var content = await client.PostAsync(setVehicleSignalLeftGPIO, null);
                    content.EnsureSuccessStatusCode();

                    var decoded = await content.Content.ReadAsStringAsync();

                    // Left Turn Activation
                    content = await client.PostAsync(setVehicleSignalLeftAdjust, null);
                    content.EnsureSuccessStatusCode();

                    decoded = await content.Content.ReadAsStringAsync();
                }

                // GPIO Right Turn
                {
                    var content = await client.PostAsync(setVehicleSignalRightGPIO, null);
                    content.EnsureSuccessStatusCode();

                    var decoded = await content.Content.ReadAsStringAsync();

                    // Right Turn Activation
                    content = await client.PostAsync(setVehicleSignalRightAdjust, null);
                    content.EnsureSuccessStatusCode();

                    decoded = await content.Content.ReadAsStringAsync();
                }

                // GPIO Brake
                {
                    // Brake follows the same GPIO-then-reverse order as the other signals.
                    var content = await client.PostAsync(setVehicleBrakeGPIO, null);
                    content.EnsureSuccessStatusCode();

                    var decoded = await content.Content.ReadAsStringAsync();

                    content = await client.PostAsync(setVehicleBrakeAdjust, null);
                    content.EnsureSuccessStatusCode();

                    decoded = await content.Content.ReadAsStringAsync();
                }

                // GPIO RPM
                {
                    var content = await client.PostAsync(setVehicleRPMGPIO, null);
                    content.EnsureSuccessStatusCode();

                    var decoded = await content.Content.ReadAsStringAsync();

                    // RPM Factor adjust
                    content = await client.PostAsync(setVehicleRPMAdjust, null);
                    content.EnsureSuccessStatusCode();

                    decoded = await content.Content.ReadAsStringAsync();
                }

                // Web off
                {
                    // Disables the web page before the next block enables it again, so when both
                    // succeed the page ends up enabled.
                    var content = await client.PostAsync(setStopURL, null);
                    content.EnsureSuccessStatusCode();

                    var decoded = await content.Content.ReadAsStringAsync();
                }

                // Web on
                {
                    var content = await client.PostAsync(setPlayURL, null);
                    content.EnsureSuccessStatusCode();

                    var decoded = await content.Content.ReadAsStringAsync();
                }

                {
                    // From here on, each GET endpoint is requested once. A non-2xx answer from any
                    // of them fails the test.
                    var content = await client.GetAsync(URLInitInfo);
                    content.EnsureSuccessStatusCode();

                    // The body is taken through .Result on a task that is already running. The
                    // value is discarded; only reaching this point matters.
                    var decoded = content.Content.ReadAsStringAsync().Result;
                }

                {
                    var content = await client.GetAsync(URLVehicle);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                }

                {
                    var content = await client.GetAsync(URLConfig);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                }

                {
                    var content = await client.GetAsync(URLImage);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                }

                {
                    var content = await client.GetAsync(URLGuide);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                }

                {
                    var content = await client.GetAsync(URLSound);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                }

                {
                    var content = await client.GetAsync(URLDate);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                }

                {
                    var content = await client.GetAsync(URLTimezone);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                }

                {
                    var content = await client.GetAsync(URLState);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                }

                {
                    // Last request in the chain; if it passes, bRet keeps its initial true.
                    var content = await client.GetAsync(URLSD);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a timeout cancellation or a non-success status, ends
                // here. All remaining requests are skipped.
                bRet = false;
            }

            // False when any request failed or timed out.
            return bRet;
        }

        /// <summary>
        /// Fetches getInitInfo.php and returns an InitInfoViewModel whose Result tells the caller
        /// whether the read and parse succeeded. The same show, Task.Run, ContinueWith and hide
        /// pattern is repeated by most methods below.
        /// </summary>
        public async Task<InitInfoViewModel> getAsyncInitInfo()
        {
            // This default instance is what the caller gets, with Result false, when the request
            // or the parse fails.
            InitInfoViewModel InitInfo = new InitInfoViewModel();
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

            string URLInitInfo = _strServerURL + "getInitInfo.php";

            // Only queues ShowLoading and does not wait for it, so the request can start before
            // the overlay appears.
            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            // Awaiting the ContinueWith task waits for the request and then for the continuation.
            // The continuation only queues HideLoading, so the overlay may still be visible when
            // the method returns. Because the lambda catches every exception, the inner task ends
            // normally and the continuation runs on success and failure alike.
            await Task.Run(async () =>
            {
                try
                {
                    var content = await client.GetAsync(URLInitInfo);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                    // An empty body (or the JSON literal null) counts as a failed read, so the
                    // catch marks the initial instance and the caller gets Result false.
                    InitInfo = JsonConvert.DeserializeObject<InitInfoViewModel>(decoded) ?? throw new JsonException("empty reply");
                    // Set only after a non-null parse, so true always means a fresh object built
                    // from the server's JSON.
                    InitInfo.Result = true;
                }
                catch (Exception ex)
                {
                    // On failure the variable still holds the instance created above, because the
                    // assignment happens only after a successful parse.
                    InitInfo.Result = false;
                }
            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            // The returned object is never null: either the parsed model or the default one.
            return InitInfo;
        }

        /// <summary>
        /// Same pattern as getAsyncInitInfo, reading getDate.php into a DateModel. Result marks
        /// success, and on failure the default DateModel comes back.
        /// </summary>
        public async Task<DateModel> getAsyncDate()
        {
            // Fallback value returned with Result false when the request or parse fails.
            DateModel resultDate = new DateModel();
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);
            string URLInitInfo = _strServerURL + "getDate.php";

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    var content = await client.GetAsync(URLInitInfo);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                    resultDate = JsonConvert.DeserializeObject<DateModel>(decoded) ?? throw new JsonException("empty reply");
                    resultDate.Result = true;
                }
                catch (Exception ex)
                {
                    resultDate.Result = false;
                }
            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return resultDate;
        }

        /// <summary>
        /// Reads the full configuration from getConfig.php into a SettingsViewModel. Its Vehicle,
        /// SOLSARA and Setting parts are what setAsyncAllInfo sends back. Result marks success.
        /// </summary>
        public async Task<SettingsViewModel> getAsyncAllInfo()
        {
            SettingsViewModel AllInfo = new SettingsViewModel();
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

            string URLInitInfo = _strServerURL + "getConfig.php";

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    var content = await client.GetAsync(URLInitInfo);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                    // A reply of JSON null or an empty body becomes an exception here, so the
                    // caller sees Result false rather than a null model.
                    AllInfo = JsonConvert.DeserializeObject<SettingsViewModel>(decoded) ?? throw new JsonException("empty reply");
                    AllInfo.Result = true;
                }
                catch (Exception ex)
                {
                    AllInfo.Result = false;
                }
            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return AllInfo;
        }

        /// <summary>
        /// Reads getVehicleData.php directly on the caller's context, without Task.Run.
        /// </summary>
        public async Task<VehicleDataViewModel> getAsyncVehicleData()
        {
            // This read shows no loading indicator and has no Result flag; on any error the caller
            // gets null, so it keeps what it showed before.
            var vehicleData = new VehicleDataViewModel();
            // The client and URL are built inside the try, so any failure in setting up or sending
            // the request also yields null.
            try
            {
                var client = new HttpClient();
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

                string URL = _strServerURL + "getVehicleData.php";

                var content = await client.GetAsync(URL);
                content.EnsureSuccessStatusCode();

                var decoded = content.Content.ReadAsStringAsync().Result;
                // Unlike the other readers, this parse has no null check. An empty body therefore
                // also returns null without going through the catch.
                vehicleData = JsonConvert.DeserializeObject<VehicleDataViewModel>(decoded);
            }
            catch (Exception ex)
            {
                vehicleData = null;
            }

            return vehicleData;
        }

        /// <summary>
        /// Reads getGuideLine.php into a GuideLineViewModel using the shared loading pattern;
        /// Result is true only after a successful, non-null parse.
        /// </summary>
        public async Task<GuideLineViewModel> getAsyncGuideLine()
        {
            // Returned with Result false when the request or parse fails.
            var guideLine = new GuideLineViewModel();
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);
            string URLInfo = _strServerURL + "getGuideLine.php";

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    var content = await client.GetAsync(URLInfo);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                    guideLine = JsonConvert.DeserializeObject<GuideLineViewModel>(decoded) ?? throw new JsonException("empty reply");
                    guideLine.Result = true;
                }
                catch (Exception ex)
                {
                    guideLine.Result = false;
                }
            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return guideLine;
        }

        /// <summary>
        /// Writes settings in four POSTs and returns how far it got, from 0 to 5. Each POST whose
        /// reply contains "success" adds one. Only when all four did (count 4) is complete.php
        /// posted, and its success makes 5. Example: vehicle and SOLSARA succeed, then the setting
        /// reply lacks "success" and the date succeeds; the result is 3 and complete.php is not
        /// called. So 5 is the only value meaning everything was applied.
        /// </summary>
        public async Task<int> setAsyncAllInfo(SettingsViewModel settings)
        {
            int nRet = 0;

            // The date sent is the phone's local time at the moment of the call, down to the
            // minute; seconds are not sent.
            DateTime now = DateTime.Now;
            DateViewModel dateModel = new DateViewModel { Year = now.Year, Month = now.Month, Day = now.Day, Hour = now.Hour, Min = now.Minute };
            string setVehicleURL = _strServerURL + "setVehicleConfig.php";
            string setSolsaraDataURL = _strServerURL + "setSOLSARAConfig.php";
            string setSettingDataURL = _strServerURL + "setSetting.php";
            string setDateURL = _strServerURL + "setDate.php";
            string setCompliteURL = _strServerURL + "complete.php";
            // Each part is wrapped in an object with one property, so the JSON body looks like
            // {"Vehicle": {...}} and names the section.
            dynamic objVehicle = new { Vehicle = settings.Vehicle };
            dynamic objSolsara = new { SOLSARA = settings.SOLSARA };
            dynamic objSetting = new { Setting = settings.Setting };
            dynamic objDate = new { Date = dateModel };
            string strVehicle = JsonConvert.SerializeObject(objVehicle);
            string strSolsara = JsonConvert.SerializeObject(objSolsara);
            string strSetting = JsonConvert.SerializeObject(objSetting);
            string strDate = JsonConvert.SerializeObject(objDate);
            // StringContent with only a string sends the JSON as text/plain in UTF-8, not as
            // application/json.
            var contentVehicle = new StringContent(strVehicle);
            var contentSolsara = new StringContent(strSolsara);
            var contentSetting = new StringContent(strSetting);
            var contentDate = new StringContent(strDate);

            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    // Each POST waits for the previous one to finish, so the server receives the
                    // four sections strictly in this order.
                    await Task.Delay(10);
                    var contentResult = await client.PostAsync(setVehicleURL, contentVehicle);
                    contentResult.EnsureSuccessStatusCode();
                    var decoded = await contentResult.Content.ReadAsStringAsync();
                    // The reply is not parsed; any text containing "success" counts, and a reply
                    // without it adds nothing but does not stop the remaining POSTs.
                    if (decoded.IndexOf("success") >= 0)
                        nRet++;
                    await Task.Delay(10);
                    contentResult = await client.PostAsync(setSolsaraDataURL, contentSolsara);
                    contentResult.EnsureSuccessStatusCode();
                    decoded = await contentResult.Content.ReadAsStringAsync();
                    if (decoded.IndexOf("success") >= 0)
                        nRet++;
                    await Task.Delay(10);
                    contentResult = await client.PostAsync(setSettingDataURL, contentSetting);
                    contentResult.EnsureSuccessStatusCode();
                    decoded = await contentResult.Content.ReadAsStringAsync();
                    if (decoded.IndexOf("success") >= 0)
                        nRet++;
                    await Task.Delay(10);
                    contentResult = await client.PostAsync(setDateURL, contentDate);
                    contentResult.EnsureSuccessStatusCode();
                    decoded = await contentResult.Content.ReadAsStringAsync();
                    if (decoded.IndexOf("success") >= 0)
                        nRet++;

                    // all changed
                    if (nRet == 4)
                    {
                        await Task.Delay(10);
                        contentResult = await client.PostAsync(setCompliteURL, null);
                        contentResult.EnsureSuccessStatusCode();
                        decoded = await contentResult.Content.ReadAsStringAsync();
                        if (decoded.IndexOf("success") >= 0)
                            nRet++;
                    }
                }
                catch (Exception ex)
                {
                }

            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            // Read after the awaited continuation, so it holds the final count from the lambda.
            return nRet;
        }

        /// <summary>
        /// Sends the five analog GPIO settings as one flat JSON object to setGPIO.php. Returns true
        /// only when the status is 2xx and the reply contains "success"; any exception leaves
        /// false.
        /// </summary>
        public async Task<bool> setAsyncGPIO(VehicleInfoViewModel vehicle)
        {
            bool bRet = false;

            string setDateURL = _strServerURL + "setGPIO.php";
            // The anonymous type's property names become the JSON keys, so renaming one here
            // changes what the server receives.
            dynamic obj = new
            {
                AnalogSpeedFactor = vehicle.AnalogSpeedFactor,
                AnalogLeftTurnSignalPolarity = vehicle.AnalogLeftTurnSignalPolarity,
                AnalogRightTurnSignalPolarity = vehicle.AnalogRightTurnSignalPolarity,
                AnalogRPMFactor = vehicle.AnalogRPMFactor,
                AnalogBrakeSignalPolarity = vehicle.AnalogBrakeSignalPolarity
            };
            string strJson = JsonConvert.SerializeObject(obj);
            var content = new StringContent(strJson);

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    // The client is created inside the try, so even a failure while building it is
                    // caught and reported as false.
                    var client = new HttpClient();
                    client.DefaultRequestHeaders.Add("Accept", "application/json");
                    client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

                    var contentResult = await client.PostAsync(setDateURL, content);
                    contentResult.EnsureSuccessStatusCode();

                    var decoded = await contentResult.Content.ReadAsStringAsync();
                    if (decoded.IndexOf("success") >= 0)
                        bRet = true;
                }
                catch (Exception ex)
                {
                }

            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return bRet;
        }

        /// <summary>
        /// Same flow as setAsyncGPIO, but posts the four GPS signal settings to setGPS.php.
        /// </summary>
        public async Task<bool> setAsyncGPS(VehicleInfoViewModel vehicle)
        {
            bool bRet = false;

            string setDateURL = _strServerURL + "setGPS.php";
            // No speed factor field is included here, unlike the analog set.
            dynamic obj = new
            {
                GPSLeftTurnSignalPolarity = vehicle.GPSLeftTurnSignalPolarity,
                GPSRightTurnSignalPolarity = vehicle.GPSRightTurnSignalPolarity,
                GPSRPMFactor = vehicle.GPSRPMFactor,
                GPSBrakeSignalPolarity = vehicle.GPSBrakeSignalPolarity
            };
            string strJson = JsonConvert.SerializeObject(obj);
            var content = new StringContent(strJson);

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    var client = new HttpClient();
                    client.DefaultRequestHeaders.Add("Accept", "application/json");
                    client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

                    var contentResult = await client.PostAsync(setDateURL, content);
                    contentResult.EnsureSuccessStatusCode();

                    var decoded = await contentResult.Content.ReadAsStringAsync();
                    if (decoded.IndexOf("success") >= 0)
                        bRet = true;
                }
                catch (Exception ex)
                {
                }

            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return bRet;
        }

        /// <summary>
        /// Posts only the vehicle section, in the same {"Vehicle": ...} wrapper that
        /// setAsyncAllInfo uses, without the other sections or the complete.php step.
        /// </summary>
        public async Task<bool> setAsyncVehicleConfig(SettingsVehicle vehicle)
        {
            bool bRet = false;

            string setDateURL = _strServerURL + "setVehicleConfig.php";
            dynamic obj = new { Vehicle = vehicle };
            string strJson = JsonConvert.SerializeObject(obj);
            var content = new StringContent(strJson);

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    var client = new HttpClient();
                    client.DefaultRequestHeaders.Add("Accept", "application/json");
                    client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

                    var contentResult = await client.PostAsync(setDateURL, content);
                    contentResult.EnsureSuccessStatusCode();

                    var decoded = await contentResult.Content.ReadAsStringAsync();
                    if (decoded.IndexOf("success") >= 0)
                        bRet = true;
                }
                catch (Exception ex)
                {
                }

            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return bRet;
        }

        /// <summary>
        /// Posts to init.php with no body and returns true when the reply contains "success". Every
        /// other outcome, including timeout, gives false.
        /// </summary>
        public async Task<bool> setAsyncFactoryReset()
        {
            bool bRet = false;

            string setDateURL = _strServerURL + "init.php";

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    var client = new HttpClient();
                    client.DefaultRequestHeaders.Add("Accept", "application/json");
                    client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

                    var contentResult = await client.PostAsync(setDateURL, null);
                    contentResult.EnsureSuccessStatusCode();

                    var decoded = await contentResult.Content.ReadAsStringAsync();
                    if (decoded.IndexOf("success") >= 0)
                        bRet = true;
                }
                catch (Exception ex)
                {
                }

            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return bRet;
        }

        /// <summary>
        /// Uploads a file as multipart form data with a single part named "File". The file
        /// extension picks the endpoint: ".dat" goes to uploadVehicleFile.php and ".pkg" goes to
        /// updateFirmware.php.
        /// </summary>
        public async Task<bool> setAsyncUpload(string strFile, string strPath, byte[] data)
        {
            bool bRet = false;

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    // No Timeout is set on this client, so HttpClient's default of 100 seconds
                    // applies instead of _TimeOut.
                    var client = new HttpClient();

                    var content = new MultipartFormDataContent();
                    var fileBytesContent = new ByteArrayContent(data);
                    fileBytesContent.Headers.ContentType = MediaTypeHeaderValue.Parse("application/octet-stream");
                    content.Add(fileBytesContent, "File", strFile);
                    // Replaces the Content-Disposition header that Add already put on the part,
                    // with the same form-data name and file name.
                    fileBytesContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = "File",
                        FileName = strFile
                    };

                    string strURL = null;
                    // The comparison is exact and case-sensitive. For example, "x.DAT" or a name
                    // with no extension matches neither branch.
                    if( Path.GetExtension(strFile) == ".dat")
                        strURL = _strServerURL + "uploadVehicleFile.php";
                    else if (Path.GetExtension(strFile) == ".pkg")
                        strURL = _strServerURL + "updateFirmware.php";
                    else
                        return;

                    var contentResult = await client.PostAsync(strURL, content);

                    contentResult.EnsureSuccessStatusCode();

                    var decoded = await contentResult.Content.ReadAsStringAsync();
                    if (decoded.IndexOf("success") >= 0)
                        bRet = true;
                }
                catch (System.Net.Http.HttpRequestException)
                {
                }
                catch (System.Threading.Tasks.TaskCanceledException)
                {
                }
                catch (Exception ex)
                {
                }

            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return bRet;
        }

        /// <summary>
        /// Reads getCameraImageInfoForWiFi.php, not the getCameraImageInfo.php that AsyncTest
        /// probes, into a CameraImageInfoViewModel with the usual Result flag.
        /// </summary>
        public async Task<CameraImageInfoViewModel> getAsyncCameraImageInfo()
        {
            CameraImageInfoViewModel InitInfo = new CameraImageInfoViewModel();
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

            string URLInitInfo = _strServerURL + "getCameraImageInfoForWiFi.php";

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    var content = await client.GetAsync(URLInitInfo);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                    // A null or empty reply is turned into an exception, so Result false covers it
                    // as well.
                    InitInfo = JsonConvert.DeserializeObject<CameraImageInfoViewModel>(decoded) ?? throw new JsonException("empty reply");
                    InitInfo.Result = true;
                }
                catch (Exception ex)
                {
                    InitInfo.Result = false;
                }
            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return InitInfo;
        }

        /// <summary>
        /// Reads getSOLSARASoundListForWiFi.php into a SoundTypeInfoViewModel. There is no Result
        /// flag, so on any failure the caller gets a new default instance and cannot tell it apart
        /// by a flag.
        /// </summary>
        public async Task<SoundTypeInfoViewModel> getAsyncSoundInfo()
        {
            SoundTypeInfoViewModel InitInfo = new SoundTypeInfoViewModel();
            // Called directly on the caller's context here, before the 50 ms delay and the
            // main-thread call below.
            _userDialogs.ShowLoading("loading...");
            await Task.Delay(50);

            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

            string URLInitInfo = _strServerURL + "getSOLSARASoundListForWiFi.php";

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    var content = await client.GetAsync(URLInitInfo);
                    content.EnsureSuccessStatusCode();

                    var decoded = content.Content.ReadAsStringAsync().Result;
                    // The model is replaced only on a successful non-null parse; otherwise the
                    // instance created at the top is returned.
                    InitInfo = JsonConvert.DeserializeObject<SoundTypeInfoViewModel>(decoded) ?? throw new JsonException("empty reply");
                }
                catch (Exception ex)
                {
                }
            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return InitInfo;
        }

        /// <summary>
        /// Reads the speed or RPM factor and returns only its Factor number. The request runs on
        /// the caller's context without Task.Run, and ShowLoading and HideLoading are called
        /// directly.
        /// </summary>
        public async Task<int> getAsyncFactor(FactorType type)
        {
            _userDialogs.ShowLoading("loading...");
            await Task.Delay(50);

            FactorViewModel factorInfo = new FactorViewModel();
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

            // FactorType.None leaves URL null. GetAsync then throws because there is no
            // BaseAddress, the catch absorbs it, and the method returns the default model's
            // Factor.
            string URL = null;
            if (type == FactorType.Speed)
                URL = _strServerURL + "getSpeedFactor.php";
            else if (type == FactorType.RPM)
                URL = _strServerURL + "getRpmFactor.php";

            try
            {
                var content = await client.GetAsync(URL);
                content.EnsureSuccessStatusCode();

                var decoded = content.Content.ReadAsStringAsync().Result;
                // On failure factorInfo stays the new FactorViewModel, so the value returned is
                // whatever Factor that type starts with.
                factorInfo = JsonConvert.DeserializeObject<FactorViewModel>(decoded) ?? throw new JsonException("empty reply");
            }
            catch (Exception ex)
            {
            }

            // Reached on both success and failure, because the catch does not return.
            _userDialogs.HideLoading();

            return factorInfo.Factor;
        }

        /// <summary>
        /// Chooses the endpoint in getAsyncFactor; None matches neither branch.
        /// </summary>
        public enum FactorType
        {
            None,
            Speed,
            RPM,
        }

        /// <summary>
        /// Together with VehicleModifyItem, chooses one of ten command endpoints in
        /// setAsyncVehicleModify; None matches none of them.
        /// </summary>
        public enum VehicleModifyType
        {
            None,
            Speed,
            SignalLeft,
            SignalRight,
            Brake,
            RPM,
        }

        /// <summary>
        /// SetGPIO selects the GPIO-binding endpoint for a signal, and SetAdjust selects its adjust
        /// or reverse endpoint.
        /// </summary>
        public enum VehicleModifyItem
        {
            None,
            SetGPIO,
            SetAdjust
        }

        /// <summary>
        /// Maps a signal and an action to one command endpoint and posts it with no body. For
        /// example, Brake with SetAdjust posts to reverseGpioBrakeSignal.php. Returns true when the
        /// reply contains "success".
        /// </summary>
        public async Task<bool> setAsyncVehicleModify(VehicleModifyType type, VehicleModifyItem item)
        {
            bool bRet = false;

            // Stays null when either argument is None. PostAsync then throws, the catch absorbs
            // it, and the method returns false without reaching the server.
            string setURL = null;

            if (type == VehicleModifyType.Speed)
            {
                if (item == VehicleModifyItem.SetGPIO)
                    setURL = _strServerURL + "setGpioSpeed.php";
                else if (item == VehicleModifyItem.SetAdjust)
                    setURL = _strServerURL + "adjustSpeedFactor.php";
            }
            else if (type == VehicleModifyType.SignalLeft)
            {
                if (item == VehicleModifyItem.SetGPIO)
                    setURL = _strServerURL + "setGpioLeftSignal.php";
                else if (item == VehicleModifyItem.SetAdjust)
                    setURL = _strServerURL + "reverseLeftSignal.php";
            }
            else if (type == VehicleModifyType.SignalRight)
            {
                if (item == VehicleModifyItem.SetGPIO)
                    setURL = _strServerURL + "setGpioRightSignal.php";
                else if (item == VehicleModifyItem.SetAdjust)
                    setURL = _strServerURL + "reverseRightSignal.php";
            }
            else if (type == VehicleModifyType.Brake)
            {
                if (item == VehicleModifyItem.SetGPIO)
                    setURL = _strServerURL + "setGpioBrakeSignal.php";
                else if (item == VehicleModifyItem.SetAdjust)
                    setURL = _strServerURL + "reverseGpioBrakeSignal.php";
            }
            else if (type == VehicleModifyType.RPM)
            {
                if (item == VehicleModifyItem.SetGPIO)
                    setURL = _strServerURL + "setGpioRpm.php";
                else if (item == VehicleModifyItem.SetAdjust)
                    setURL = _strServerURL + "adjustRpmFactor.php";
            }

            // The overlay is shown even when no endpoint was chosen, and the continuation hides it
            // again.
            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    var client = new HttpClient();
                    client.DefaultRequestHeaders.Add("Accept", "application/json");
                    client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

                    var contentResult = await client.PostAsync(setURL, null);
                    contentResult.EnsureSuccessStatusCode();

                    var decoded = await contentResult.Content.ReadAsStringAsync();
                    if (decoded.IndexOf("success") >= 0)
                        bRet = true;
                }
                catch (Exception ex)
                {
                }

            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return bRet;
        }

        /// <summary>
        /// Posts to testVibration.php with no body; true means a 2xx reply whose text contains
        /// "success".
        /// </summary>
        public async Task<bool> setAsyncTestVibration()
        {
            bool bRet = false;

            string setURL = _strServerURL + "testVibration.php";

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    var client = new HttpClient();
                    client.DefaultRequestHeaders.Add("Accept", "application/json");
                    client.Timeout = TimeSpan.FromMilliseconds(_TimeOut);

                    var contentResult = await client.PostAsync(setURL, null);
                    contentResult.EnsureSuccessStatusCode();

                    var decoded = await contentResult.Content.ReadAsStringAsync();
                    if (decoded.IndexOf("success") >= 0)
                        bRet = true;
                }
                catch (Exception ex)
                {
                }

            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return bRet;
        }

        /// <summary>
        /// Posts to reverseCameraPosition.php with no body and reports success the same way as the
        /// other command methods.
        /// </summary>
        public async Task<bool> setAsyncReverseCameraPosition()
        {
            bool bRet = false;

            string setURL = _strServerURL + "reverseCameraPosition.php";

            Device.BeginInvokeOnMainThread(() =>
            {
                _userDialogs.ShowLoading("loading...");
            });

            await Task.Run(async () =>
            {
                try
                {
                    // Setting the timeout in the object initializer has the same effect as the
                    // separate assignment used in the other methods.
                    var client = new HttpClient() { Timeout = TimeSpan.FromMilliseconds(_TimeOut) };
                    client.DefaultRequestHeaders.Add("Accept", "application/json");

                    var contentResult = await client.PostAsync(setURL, null);
                    contentResult.EnsureSuccessStatusCode();

                    var decoded = await contentResult.Content.ReadAsStringAsync();
                    if (decoded.IndexOf("success") >= 0)
                        bRet = true;
                }
                catch (Exception ex)
                {
                }

            }).ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _userDialogs.HideLoading();
                });
            });

            return bRet;
        }
    }
}
