/*
 * Tests the login page: what it shows of the unit, a saved language, a wrong password, units that
 * cannot be read or are refused, and a category tapped early. It also tests what the settings page
 * holds after login and how a refresh or a failed read behaves. Each Phone.Run is a fresh app
 * process with a fresh unit, so a failure set on the unit affects only that run.
 */
using System.IO;
using Xamarin.Forms;
using Xunit;

namespace SelvaLix.Tests
{
    public class LoginTests
    {
        [Fact]
        public void Login_shows_the_unit_and_opens_the_settings_saving_the_language() => Phone.Run(async phone =>
        {
            var page = phone.StartAtLogin();
            var button = page.FindByName<Button>("btnLogin");
            Assert.Equal(new[] { "SOLSARA-9", "91000001EN0042", "0.3.52" }, phone.OnMain(() => new[]
            {
                page.FindByName<Label>("lalProductName").Text, page.FindByName<Label>("lalSerialNumber").Text, page.FindByName<Label>("lalFirmwareVersion").Text
            }));

            // The picked index is saved as text when login succeeds.
            phone.OnMain(() => page.FindByName<Picker>("pickerLanguage").SelectedIndex = 4);
            phone.Click(button);

            phone.WaitFor("page: RootPage");
            phone.WaitFor("page: CategoryPage");
            Assert.Equal("4", File.ReadAllText(Path.Combine(phone.Files, "md@$0.txt")).Trim());
        });

        [Fact]
        public void A_wrong_password_shows_its_toast_and_stays() => Phone.Run(async phone =>
        {
            var page = phone.StartAtLogin();
            var button = page.FindByName<Button>("btnLogin");

            phone.OnMain(() => page.FindByName<Entry>("etyPassword").Text = "54321");
            phone.Click(button);

            phone.WaitFor("toast: Wrong user name or password.");
            Assert.IsType<LoginPage>(phone.OnMain(() => phone.App.MainPage));
        });

        [Fact]
        public void A_unit_that_does_not_answer_answers_nothing_or_is_no_SOLSARA_unit_is_reported_and_the_app_closes()
        {
            // Three separate runs cover three refusals: a failing request, no information, and a
            // foreign product name.
            Phone.Run(async phone =>
            {
                phone.Unit.Failing.Add("getInitInfo.php");
                StartAndRefuse(phone, "The unit's information could not be read.");
            });
            Phone.Run(async phone =>
            {
                phone.Unit.State["InitInfo"] = null;
                StartAndRefuse(phone, "The unit's information could not be read.");
            });
            Phone.Run(async phone =>
            {
                phone.Unit.State["InitInfo"]["ProductName"] = "CAM";
                StartAndRefuse(phone, "This device is not a SOLSARA unit.");
            });
        }

        /// <summary>Starts on the unit's hotspot and expects the login to show the message and close the app.</summary>
        static void StartAndRefuse(Phone phone, string message)
        {
            // The argument is named because the first positional parameter of Start is the
            // connected network.
            phone.Start(connected: "SOLSARA-9_0001");
            phone.Answer("alert: OK | " + message, "accept");
            Assert.True(phone.Closed);
        }

        [Fact]
        public void A_category_tapped_while_the_unit_is_still_read_opens_once_it_has_been_read() => Phone.Run(async phone =>
        {
            var login = phone.StartAtLogin();
            // The click and the tap share one main-thread call, so the tap arrives before the
            // unit's settings have been read.
            phone.OnMain(() =>
            {
                login.FindByName<Button>("btnLogin").SendClicked();
                phone.Category.FindByName<ListView>("lstCategory").NotifyRowTapped(2, null);
            });
            phone.WaitFor("page: ADASPage");
            // The category still opens, and only after the settings have been read.
            Assert.NotNull(phone.Category._LastSettings);
        });

        [Fact]
        public void After_login_the_settings_page_holds_what_the_unit_reports_and_refreshes_it() => Phone.Run(async phone =>
        {
            var category = phone.LogIn();
            Assert.Equal(128, category._GuideLines.VanishLine.Max);
            Assert.Equal(2026, category._Date.Date.Year);
            Assert.Equal(120, category._Settings.Vehicle.CameraHeight);
            Assert.Equal("image_rear.jpg", category._CameraInfo.Rear.Address);

            // The unit's value is changed first, so only a pull-to-refresh that reads the unit
            // again can show 150.
            phone.Unit.State["Config"]["Vehicle"]["CameraHeight"] = 150;
            phone.OnMain(() => ((IListViewController)category.FindByName<ListView>("lstCategory")).SendRefreshing());
            phone.WaitUntil(() => category._Settings.Vehicle.CameraHeight == 150);
        });

        [Fact]
        public void A_read_the_unit_fails_shows_its_toast_also_on_a_refresh_and_the_app_keeps_running() => Phone.Run(async phone =>
        {
            // The date read fails, yet login still reaches the settings page.
            phone.Unit.Failing.Add("getDate.php");
            var category = phone.LogIn();

            phone.WaitFor("toast: Date could not be read from the unit.");
            var list = phone.OnMain(() => category.FindByName<ListView>("lstCategory"));
            phone.OnMain(() => ((IListViewController)list).SendRefreshing());
            // WaitFor only looks at lines after those already matched, so this needs a second
            // toast from the refresh.
            phone.WaitFor("toast: Date could not be read from the unit.");
            // The refresh indicator must clear even though the read failed.
            phone.WaitUntil(() => !list.IsRefreshing);
        });
    }
}
