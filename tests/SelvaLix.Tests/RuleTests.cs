/*
 * Tests the settings and date comparison rules, how the app classifies a unit from its
 * information, how preset files map to slots, and whether a language picked at login persists into
 * a later app process. The clone checks run directly, and the rest start the app so the app's own
 * state is used.
 */
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace SelvaLix.Tests
{
    public class RuleTests
    {
        [Fact]
        public void Settings_clones_are_equal_until_any_field_of_any_part_changes()
        {
            var settings = new SettingsViewModel();
            settings.Setting.DVR.Timezone = "UTC+09:00";
            var copy = settings.Clone();
            // A clone must compare equal to its source. Each later change touches a different
            // part, so a change in any part breaks equality.
            Assert.True(copy.Equal(settings));

            copy.Setting.DVR.Timezone = "UTC+01:00";
            Assert.False(copy.Equal(settings));
            copy = settings.Clone();
            copy.SOLSARA.FCW.SyncWithBrake = true;
            Assert.False(copy.Equal(settings));
            copy = settings.Clone();
            copy.Vehicle.LengthUnit = 2;
            Assert.False(copy.Equal(settings));
            // Comparing with null is false.
            Assert.False(settings.Equal(null));

            var date = new DateModel { Date = new DateViewModel { Year = 2026, Min = 5 } };
            Assert.True(date.Clone().Equal(date));
            Assert.False(new DateModel().Equal(date));
            // Two default dates compare equal, but a default date differs from a set one.
            Assert.True(new DateModel().Equal(new DateModel()));
        }

        [Fact]
        public void The_units_info_gives_the_product_type_and_language() => Phone.Run(async phone =>
        {
            // The app must be running so that SetInitInfo has an App to act on.
            phone.StartAtLogin();
            (App.MProduct, App.MType, App.MLang) Classify(string product, string version, string serial) => phone.OnMain(() =>
            {
                phone.App.SetInitInfo(new InitInfoViewModel { ProductName = product, Version = version, SerialNumber = serial });
                return (phone.App._MProduct, phone.App._MType, phone.App._MLang);
            });

            // For SOLSARA-9, 0.3.51 counts as old, 0.4.0 and 1.0.0 count as new, and a two-part
            // "0.3" is UNKNOWN.
            Assert.Equal((App.MProduct.M9_OLD, App.MType.M9_ADI, App.MLang.KO), Classify("SOLSARA-9", "0.3.51", "90000000KO"));
            Assert.Equal((App.MProduct.M9_NEW, App.MType.M9_ETC, App.MLang.HE), Classify("SOLSARA-9", "1.0.0", "93000000HE"));
            Assert.Equal((App.MProduct.M9_NEW, App.MType.M9_KOREA, App.MLang.ES), Classify("SOLSARA-9", "0.4.0", "91000000ES"));
            Assert.Equal((App.MProduct.UNKNOWN, App.MType.M9_CHINA, App.MLang.CH), Classify("SOLSARA-9", "0.3", "92000000CH"));
            Assert.Equal((App.MProduct.M5P, App.MType.M5P_CHINA, App.MLang.JP), Classify("SOLSARA-5P", "1.0.0", "56000000JP"));
            // An unmatched serial leaves type and language UNKNOWN, while the product is still
            // recognized from its name.
            Assert.Equal((App.MProduct.M5P, App.MType.UNKNOWN, App.MLang.UNKNOWN), Classify("SOLSARA-5P", "1.0.0", "77000000XX0"));
        });

        [Fact]
        public void Presets_are_found_by_their_slot_prefix_and_title() => Phone.Run(async phone =>
        {
            // Slot 3's file appears on row 2. The file for 7 is outside the five listed slots and
            // does not appear.
            File.WriteAllText(Path.Combine(phone.Files, "md@$3_Drive.txt"), "{}${}");
            File.WriteAllText(Path.Combine(phone.Files, "md@$7_Other.txt"), "{}${}");
            phone.LogIn();
            phone.Click(MenuTests.MenuButton(phone, 2));
            phone.WaitFor("page: PresetPage");
            var presets = phone.Current<Pages.PresetPage>();
            var slots = phone.OnMain(() => ((System.Collections.Generic.IEnumerable<PresetViewModel>)presets.FindByName<ListView>("lstPreset").ItemsSource)
                .Select(p => $"{p.FileNumber} {p.Title}").ToArray());
            // Empty slots show file number 0.
            Assert.Equal(new[] { "0 (empty)", "0 (empty)", "3 Drive", "0 (empty)", "0 (empty)" }, slots);
        });

        [Fact]
        public void A_language_picked_at_login_is_used_at_the_next_start()
        {
            // Both runs share this folder, so the second process reads what the first one saved.
            var files = Phone.NewFolder();
            Phone.Run(async phone =>
            {
                var login = phone.StartAtLogin();
                phone.OnMain(() => login.FindByName<Picker>("pickerLanguage").SelectedIndex = 3);
                phone.Click(login.FindByName<Button>("btnLogin"));
                phone.WaitFor("page: CategoryPage");
            }, files);
            Phone.Run(async phone =>
            {
                var login = phone.StartAtLogin();
                Assert.Equal(3, phone.OnMain(() => login.FindByName<Picker>("pickerLanguage").SelectedIndex));
                // Index 3 selects the Japanese culture at the next start.
                Assert.Equal("ja", Resx.AppResources.Culture.Name);
            }, files);
        }
    }
}
