using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace SelvaLix.Tests
{
    public class MenuTests
    {
        /// <summary>The side menu's buttons: 0 firmware update, 1 factory reset, 2 presets.</summary>
        internal static Button MenuButton(Phone phone, int index) =>
            phone.OnMain(() => ((StackLayout)((ContentPage)App.RootPage.Master).Content).Children.OfType<Button>().ElementAt(index));

        [Fact]
        public void The_side_menu_shows_the_unit_and_its_three_buttons_open_their_flows() => Phone.Run(async phone =>
        {
            phone.LogIn();
            var menu = phone.OnMain(() => App.RootPage.Master);
            Assert.Equal(new[] { "admin", "SOLSARA-9", "91000001EN0042", "0.3.52" }, phone.OnMain(() =>
                new[] { "lalLoginId", "lalProductName", "lalSerialNumber", "lalFirmwareVersion" }.Select(n => menu.FindByName<Label>(n).Text).ToArray()));
            // Each button text is read in its own main-thread call while Assert.Equal enumerates
            // the range.
            Assert.Equal(new[] { "Firmware Update", "Factory Reset", "Preset" }, Enumerable.Range(0, 3).Select(i => phone.OnMain(() => MenuButton(phone, i).Text)));

            phone.Click(MenuButton(phone, 0));
            // Answering the file pick with null cancels it, so no update starts.
            phone.Answer("file pick", null);
            phone.Click(MenuButton(phone, 1));
            phone.Answer("alert: Factory Reset | All settings of the unit will be reset to factory defaults.", "cancel");
            phone.Click(MenuButton(phone, 2));
            phone.WaitFor("page: PresetPage");
        });

        [Fact]
        public void A_firmware_file_named_after_the_product_is_uploaded_when_newer_and_refused_when_older() => Phone.Run(async phone =>
        {
            // The firmware files are placed in a folder outside the app's own.
            var folder = Phone.NewFolder();
            File.WriteAllBytes(Path.Combine(folder, "SOLSARA-9_0.3.40.pkg"), new byte[] { 1, 2, 3 });
            File.WriteAllBytes(Path.Combine(folder, "SOLSARA-9_0.3.60.pkg"), new byte[] { 1, 2, 3, 4 });
            phone.LogIn();

            phone.Click(MenuButton(phone, 0));
            // 0.3.40 is older than the unit's 0.3.52, so the upload is refused.
            phone.Answer("file pick", Path.Combine(folder, "SOLSARA-9_0.3.40.pkg"));
            phone.Answer("alert: Firmware Update | The file's firmware is older than the unit's.", "accept");

            phone.Click(MenuButton(phone, 0));
            phone.Answer("file pick", Path.Combine(folder, "SOLSARA-9_0.3.60.pkg"));
            // 0.3.60 is newer, and the confirmation lists both versions.
            phone.Answer("alert: Firmware Update | Current version: 0.3.52\nFile version: 0.3.60", "accept");
            phone.WaitFor("toast: The firmware was updated.");
            Assert.True(phone.Closed);
            var upload = phone.Unit.State["Uploads"].AsArray().Single();
            // The unit receives exactly one upload of all 4 bytes, under the file's own name.
            Assert.Equal(new[] { "updateFirmware.php", "SOLSARA-9_0.3.60.pkg", "4" }, new[] { (string)upload["Path"], (string)upload["FileName"], upload["Size"].ToString() });
        });

        [Fact]
        public void A_confirmed_factory_reset_restores_the_unit_and_closes() => Phone.Run(async phone =>
        {
            // The height is raised to 300 so that a reset back to 120 can be seen.
            phone.Unit.State["Config"]["Vehicle"]["CameraHeight"] = 300;
            phone.LogIn();

            phone.Click(MenuButton(phone, 1));
            phone.Answer("alert: Factory Reset", "accept");
            phone.WaitFor("toast: The unit was reset to factory defaults.");
            Assert.True(phone.Closed);
            Assert.Equal(120, (int)phone.Unit.State["Config"]["Vehicle"]["CameraHeight"]);
        });

        [Fact]
        public void A_preset_is_saved_renamed_loaded_and_emptied() => Phone.Run(async phone =>
        {
            var category = phone.LogIn();
            phone.Click(MenuButton(phone, 2));
            phone.WaitFor("page: PresetPage");
            var presets = phone.Current<Pages.PresetPage>();
            var list = phone.OnMain(() => presets.FindByName<ListView>("lstPreset"));
            // Both helpers read list when they run, so reassigning list for the reopened page also
            // retargets them. The context actions are 0 Save, 1 Modify and 2 Empty.
            MenuItem Action(int row, int action) => phone.OnMain(() => ((ITemplatedItemsView<Cell>)list).TemplatedItems[row].ContextActions[action]);
            string Title(int row) => phone.OnMain(() => ((PresetViewModel)((ITemplatedItemsView<Cell>)list).TemplatedItems[row].BindingContext).Title);

            phone.Choose(Action(0, 0));
            // Saving an empty slot prompts with a blank title. Row 0 is stored as file number 1
            // with the title in its name.
            phone.Answer("prompt: Save | ", "Highway");
            phone.WaitUntil(() => Title(0) == "Highway");
            Assert.True(File.Exists(Path.Combine(phone.Files, "md@$1_Highway.txt")));

            phone.Choose(Action(0, 1));
            phone.Answer("prompt: Modify | Highway", "City");
            phone.WaitUntil(() => Title(0) == "City");
            // Renaming replaces the file, and no file under the old title is left.
            Assert.Equal(new[] { "md@$1_City.txt" }, Directory.GetFiles(phone.Files, "md@$1*").Select(Path.GetFileName));
            // Saving over a filled slot asks first, and a null answer to the title prompt cancels
            // without deleting the file.
            phone.Choose(Action(0, 0));
            phone.Answer("alert: Save Preset", "accept");
            phone.Answer("prompt: Save | ", null);
            Assert.True(File.Exists(Path.Combine(phone.Files, "md@$1_City.txt")));

            // The unit is moved to 150 so that loading the preset, saved at 120, changes something
            // visible.
            phone.Unit.State["Config"]["Vehicle"]["CameraHeight"] = 150;
            phone.OnMain(() => ((IListViewController)category.FindByName<ListView>("lstCategory")).SendRefreshing());
            phone.WaitUntil(() => category._Settings.Vehicle.CameraHeight == 150);
            phone.TapRow(list, 0);
            phone.Answer("alert: Load | Load this preset?", "accept");
            phone.WaitFor("toast: GPIO settings sent to the unit.");
            phone.WaitFor("page: CategoryPage");
            Assert.Equal(120, phone.OnMain(() => category.GetSettings().Vehicle.CameraHeight));
            // The load also sends the preset's GPIO settings to the unit.
            Assert.Equal(5000, (int)phone.Unit.State["GPIO"]["AnalogSpeedFactor"]);

            phone.Click(MenuButton(phone, 2));
            phone.WaitFor("page: PresetPage");
            // Reopening creates a new page, so the page and list must be fetched again.
            presets = phone.Current<Pages.PresetPage>();
            list = phone.OnMain(() => presets.FindByName<ListView>("lstPreset"));
            Assert.Equal("City", Title(0));
            phone.Choose(Action(0, 2));
            phone.Answer("alert: Empty | Empty this preset?", "accept");
            // Emptying resets the title to "(empty)" and deletes the slot's file.
            phone.WaitUntil(() => Title(0) == "(empty)");
            Assert.Empty(Directory.GetFiles(phone.Files, "md@$1*"));
        });
    }
}
