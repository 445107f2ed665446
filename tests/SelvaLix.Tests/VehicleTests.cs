/*
 * Covers the two Vehicle sub-pages, reached through Open, which logs in, opens category 0, taps a
 * DeepCell and returns the page once its name is logged. Tabs 0, 1 and 2 of the type page hold
 * file, GPIO and GPS settings. Each tab's settings go to the unit when the user goes back, with
 * its own toast. The test page shows factors and live data from phone.Unit.State, which the test
 * edits to see the labels follow.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xunit;

namespace SelvaLix.Tests
{
    public class VehicleTests
    {
        /// <summary>Opens the vehicle page's type (deepVehicleInfoType) or test (deepVehicleInfoTest) page.</summary>
        static T Open<T>(Phone phone, string cell) where T : Page
        {
            phone.LogIn();
            var vehicle = phone.OpenCategory<VehiclePage>(0);
            phone.Tap(phone.OnMain(() => vehicle.FindByName<DeepCell>(cell)));
            // The page is found by its type name in the logged page line, so T must match the page
            // the tapped cell opens.
            phone.WaitFor("page: " + typeof(T).Name);
            return phone.Current<T>();
        }

        [Fact]
        public void The_GPIO_and_GPS_tabs_keep_valid_factors_and_switches_and_send_them_on_return() => Phone.Run(async phone =>
        {
            var type = Open<VehicleInfoTypePage>(phone, "deepVehicleInfoType");

            phone.OnMain(() => type.CurrentPage = type.Children[1]);
            var speedFactor = phone.OnMain(() => type.FindByName<EntryCell>("entryAnalogSpeedFactor"));
            // 60000 is above the allowed range of 1 to 50000 and only raises a toast; 20000 is
            // then accepted and sent.
            phone.OnMain(() => speedFactor.Text = "60000");
            phone.WaitFor("toast: The factor must be from 1 to 50000.");
            phone.OnMain(() => speedFactor.Text = "20000");
            phone.Toggle(phone.OnMain(() => type.FindByName<MSwitchCell>("switchAnalogLeftTurnSignalPolarity")), false);

            phone.Back();
            phone.WaitFor("toast: GPIO settings sent to the unit.");
            var gpio = phone.Unit.State["GPIO"];
            Assert.Equal(20000, (int)gpio["AnalogSpeedFactor"]);
            Assert.False((bool)gpio["AnalogLeftTurnSignalPolarity"]);
            // The right turn polarity was not toggled and still reaches the unit as true.
            Assert.True((bool)gpio["AnalogRightTurnSignalPolarity"]);

            phone.Tap(phone.OnMain(() => phone.Current<VehiclePage>().FindByName<DeepCell>("deepVehicleInfoType")));
            phone.WaitFor("page: VehicleInfoTypePage");
            type = phone.Current<VehicleInfoTypePage>();
            phone.OnMain(() => type.CurrentPage = type.Children[2]);
            phone.Toggle(phone.OnMain(() => type.FindByName<MSwitchCell>("switchGPSBrakeSignalPolarity")), false);
            phone.Back();
            phone.WaitFor("toast: GPS settings sent to the unit.");
            Assert.False((bool)phone.Unit.State["GPS"]["GPSBrakeSignalPolarity"]);
            // The RPM factor, untouched here, reaches the unit as 5000.
            Assert.Equal(5000, (int)phone.Unit.State["GPS"]["GPSRPMFactor"]);
        });

        [Fact]
        public void The_file_tab_refuses_a_file_not_named_mdasinfo_dat_and_uploads_one_so_named() => Phone.Run(async phone =>
        {
            var folder = Phone.NewFolder();
            var notes = Path.Combine(folder, "notes.dat");
            var info = Path.Combine(folder, "MDASinfo_01.DAT");
            File.WriteAllText(notes, "speed=1");
            File.WriteAllText(info, "speed=1");
            var type = Open<VehicleInfoTypePage>(phone, "deepVehicleInfoType");

            var select = phone.OnMain(() => ((StackLayout)((ContentPage)type.Children[0]).Content).Children.OfType<Button>().Single());
            phone.Click(select);
            phone.Answer("file pick", notes);
            // notes.dat does not match mdasinfo*.dat and is refused with an alert, while
            // MDASinfo_01.DAT is accepted, so the name check ignores case.
            phone.Answer("alert: OK | This is not a vehicle information file (mdasinfo*.dat).", "accept");

            phone.Click(select);
            phone.Answer("file pick", info);
            phone.WaitUntil(() => type.FindByName<Label>("labelFilePath").Text == info);
            phone.Back();
            phone.WaitFor("toast: Vehicle settings sent to the unit.");
            var upload = phone.Unit.State["Uploads"][0];
            // Whatever name was picked, the file is uploaded as mdasinfo.dat, and its size of 7 is
            // the byte length of "speed=1".
            Assert.Equal(new[] { "uploadVehicleFile.php", "mdasinfo.dat", "7" }, new[] { (string)upload["Path"], (string)upload["FileName"], upload["Size"].ToString() });
        });
    

        [Fact]
        public void The_test_page_shows_the_factors_and_live_data_and_a_calibration_reaches_the_unit() => Phone.Run(async phone =>
        {
            var test = Open<VehicleInfoTestPage>(phone, "deepVehicleInfoTest");
            string Text(string label) => phone.OnMain(() => test.FindByName<Label>(label).Text);

            // Live data arrives after the page opens, so the RPM label is awaited before the other
            // labels are compared.
            phone.WaitUntil(() => Text("labelTestRPM") == "1000");
            Assert.Equal(new[] { "5000", "5000", "40", "off" }, new[] { Text("labelSpeedFactor"), Text("labelRPMFactor"), Text("labelTestSpeed"), Text("labelTestLeftSignal") });
            phone.Unit.State["VehicleData"]["Speed"] = 50;
            phone.WaitUntil(() => Text("labelTestSpeed") == "50");

            phone.Click(phone.OnMain(() => test.FindByName<Button>("buttonTestSpeedCalibration")));
            // After calibrating at speed 50, the speed factor shows 4000; after RPM reaches 2000,
            // the RPM factor shows 2500.
            phone.WaitUntil(() => Text("labelSpeedFactor") == "4000");
            phone.Unit.State["VehicleData"]["RPM"] = 2000;
            phone.WaitUntil(() => Text("labelTestRPM") == "2000");
            phone.Click(phone.OnMain(() => test.FindByName<Button>("buttonTestRPMCalibration")));
            phone.WaitUntil(() => Text("labelRPMFactor") == "2500");
            phone.Click(phone.OnMain(() => test.FindByName<Button>("buttonTestLeftSignalCalibration")));
            phone.WaitUntil(() => Text("labelTestLeftSignal") == "on");

            phone.Back();
            phone.WaitFor("page: VehiclePage");
            var vehicle = phone.Current<VehiclePage>();
            // Opening and leaving the test page in one main-thread block checks that reading stops
            // even when the page closes at once.
            phone.OnMain(() =>
            {
                phone.Tap(vehicle.FindByName<DeepCell>("deepVehicleInfoTest"));
                phone.Back();
            });
            phone.WaitFor("page: VehiclePage");
            await Task.Delay(2000);
            int Reads()
            {
                // The request list is locked while it is counted, because the unit adds to it
                // while the test runs.
                lock (phone.Unit.Requests)
                    return phone.Unit.Requests.Count(r => r == "GET getVehicleData.php");
            }
            var reads = Reads();
            await Task.Delay(2500);
            // No getVehicleData.php reads may be added in the 2.5 seconds after leaving, which
            // shows that polling has stopped.
            Assert.Equal(reads, Reads());
        });
    }
}
