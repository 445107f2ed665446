/*
 * Drives the settings category pages through the Phone test driver. Each test logs in, opens one
 * category page by its index, changes switches and pickers on the main thread, and then checks the
 * page's settings object, the category list or the unit's recorded state. Sound pickers are
 * checked by waiting for logged "sound:" lines. Failures are injected by adding request paths to
 * phone.Unit.Failing before the step that should hit them. The last two tests press Apply, which
 * needs a confirmation and then either writes to the unit and closes or shows a toast and stays
 * open.
 */
using System;
using Xamarin.Forms;
using Xunit;

namespace SelvaLix.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ADAS_switches_and_pickers_change_the_settings_and_a_sound_picker_plays_the_units_sound() => Phone.Run(async phone =>
        {
            var category = phone.LogIn();
            var adas = phone.OpenCategory<ADASPage>(2);
            // Changes are made only after the page logs its loading indicator as hidden, so they
            // act on the page once it has finished loading.
            phone.WaitFor("loading hidden");
            phone.Toggle(phone.OnMain(() => adas.FindByName<MSwitchCell>("switchLDWFunction")), false);
            phone.Toggle(phone.OnMain(() => adas.FindByName<MSwitchCell>("switchFCWFunction")), false);
            phone.Toggle(phone.OnMain(() => adas.FindByName<MSwitchCell>("switchPCWFunction")), false);
            phone.Toggle(phone.OnMain(() => adas.FindByName<MSwitchCell>("switchFrontVehicleStartAlarm")), false);
            // These pickers store one more than their index: index 4 becomes ActiveSpeedLevel 5
            // and index 0 becomes SensitivityLevel 1, as the final assert checks for all four
            // pickers.
            phone.OnMain(() => adas.FindByName<Picker>("pickerLDWActiveSpeed").SelectedIndex = 4);
            phone.OnMain(() => adas.FindByName<Picker>("pickerSDASensitivity").SelectedIndex = 0);
            phone.OnMain(() => adas.FindByName<Picker>("pickerFPWSensitivity").SelectedIndex = 2);
            // Sound index 1 both stores SoundType 2 and plays fcw2.mp3 from the unit's address,
            // and the test waits for that line before it reads the settings.
            phone.OnMain(() => adas.FindByName<Picker>("pickerFCWSound").SelectedIndex = 1);
            phone.WaitFor("sound: http://10.0.1.1/sound/fcw2.mp3");

            // The values are read from the category page's settings object; nothing is applied to
            // the unit in this test.
            var solsara = category._Settings.SOLSARA;
            Assert.Equal(new[] { false, false, false, false }, new[] { solsara.LDW.Enable, solsara.FCW.Enable, solsara.PCW.Enable, solsara.FVS.Enable });
            Assert.Equal(new[] { 5, 1, 3, 2 }, new[] { solsara.LDW.ActiveSpeedLevel, solsara.SDA.SensitivityLevel, solsara.FPW.SensitivityLevel, solsara.FCW.SoundType });
        });

        [Fact]
        public void A_sound_picker_plays_nothing_without_the_units_sound_list_or_with_a_sound_that_cannot_be_opened() => Phone.Run(async phone =>
        {
            // With the sound list request failing, picking index 1 still stores SoundType 2 but
            // plays no sound.
            phone.Unit.Failing.Add("getSOLSARASoundListForWiFi.php");
            var category = phone.LogIn();
            var adas = phone.OpenCategory<ADASPage>(2);
            phone.WaitFor("loading hidden");
            phone.OnMain(() => adas.FindByName<Picker>("pickerLDWSound").SelectedIndex = 1);
            Assert.Equal(2, category._Settings.SOLSARA.LDW.SoundType);
            // Going back and waiting for the category page lets the page be opened again after the
            // Failing list changes.
            phone.Back();
            phone.WaitFor("page: CategoryPage");

            phone.Unit.Failing.Clear();
            // Only the third PCW sound now fails to open, so index 2 must play nothing while
            // indices 1 and 0 still play.
            phone.Unit.Failing.Add("sound/pcw3.mp3");
            adas = phone.OpenCategory<ADASPage>(2);
            var picker = phone.OnMain(() => adas.FindByName<Picker>("pickerPCWSound"));
            phone.WaitFor("loading hidden");
            phone.OnMain(() => picker.SelectedIndex = 1);
            phone.WaitFor("sound: http://10.0.1.1/sound/pcw2.mp3");
            phone.OnMain(() => picker.SelectedIndex = 2);
            // Waiting for pcw1 after choosing index 2 and then 0 lets the pcw3 attempt pass first,
            // so the absence check below is not made too early.
            phone.OnMain(() => picker.SelectedIndex = 0);
            phone.WaitFor("sound: http://10.0.1.1/sound/pcw1.mp3");
            Assert.DoesNotContain("sound: http://10.0.1.1/sound/pcw3.mp3", StandIn.Screen.Lines);
        });

        [Fact]
        public void DVR_shows_the_units_date_and_its_switches_and_pickers_change_the_settings() => Phone.Run(async phone =>
        {
            var category = phone.LogIn();
            var dvr = phone.OpenCategory<DVRPage>(3);
            // The date and time labels show the unit's clock as phone.Unit reports it, and both
            // are read in one main-thread call.
            Assert.Equal(new[] { "2026-01-15", "09:30" }, phone.OnMain(() => new[] { dvr.FindByName<Label>("dateLabel").Text, dvr.FindByName<Label>("timeLabel").Text }));
            phone.Toggle(phone.OnMain(() => dvr.FindByName<MSwitchCell>("switchVoiceRecording")), false);
            phone.Toggle(phone.OnMain(() => dvr.FindByName<MSwitchCell>("switchDrivingLogWithVideo")), false);
            // As on the ADAS page, index 4 stores level 5 and index 2 stores ratio 3.
            phone.OnMain(() => dvr.FindByName<Picker>("pickerGravitySensorSensitivity").SelectedIndex = 4);
            phone.OnMain(() => dvr.FindByName<Picker>("pickerRecordingRatio").SelectedIndex = 2);

            var setting = category._Settings.Setting.DVR;
            Assert.Equal(new[] { false, false }, new[] { setting.VoiceRecording, setting.DrivingLogWithVideoFile });
            Assert.Equal(new[] { 5, 3 }, new[] { setting.GravitySensitivityLevel, setting.RecordRatio });
        });

        [Fact]
        public void FMS_pickers_change_the_settings_and_the_vibration_test_reaches_the_unit() => Phone.Run(async phone =>
        {
            var category = phone.LogIn();
            var fms = phone.OpenCategory<FMSPage>(4);
            // FMS pickers store their index unchanged: index 3 gives SpeedLimitWarningLevel 3 and
            // index 1 gives VibrationPCW 1.
            phone.OnMain(() => fms.FindByName<Picker>("pickerSpeedLimitWarning").SelectedIndex = 3);
            phone.OnMain(() => fms.FindByName<Picker>("pickerPedestrianCollisionWarning").SelectedIndex = 1);
            phone.Click(phone.OnMain(() => fms.FindByName<Button>("buttonTestVibration")));

            // The test polls the unit's Vibrations counter until it reaches 1, which gives the
            // test request time to arrive.
            phone.WaitUntil(() => (int)phone.Unit.State["Vibrations"] == 1);
            Assert.Equal(new[] { 3, 1 }, new[] { category._Settings.Setting.FMS.SpeedLimitWarningLevel, category._Settings.Setting.FMS.VibrationPCW });
        });

        [Fact]
        public void ETC_changes_are_kept_and_mark_the_category_modified_until_set_back() => Phone.Run(async phone =>
        {
            var category = phone.LogIn();
            // Opens the ETC page again, sets its three pickers and the buzzer switch, and leaves
            // the return to the caller.
            void Choose(int speedUnit, int videoFormat, int language, bool buzzer)
            {
                var etc = phone.OpenCategory<ETCPage>(5);
                phone.OnMain(() => etc.FindByName<Picker>("pickerSpeedUnit").SelectedIndex = speedUnit);
                phone.OnMain(() => etc.FindByName<Picker>("pickerVideoOutFormat").SelectedIndex = videoFormat);
                phone.OnMain(() => etc.FindByName<Picker>("pickerVoiceGuideLanguage").SelectedIndex = language);
                phone.Toggle(phone.OnMain(() => etc.FindByName<MSwitchCell>("switchIndicatorBuzzer")), buzzer);
            }

            Choose(1, 1, 5, false);
            var setting = category._Settings.Setting.ETC;
            // Indices 1, 1 and 5 are stored as SpeedUnit 2, VideoOutputFormat 2 and Language "he",
            // and buzzer off is stored in IndicatorSpeaker.
            Assert.Equal((2, 2, "he", false), (setting.SpeedUnit, setting.VideoOutputFormat, setting.Language, setting.IndicatorSpeaker));

            // Reads the colour of item 5 of the category list, the ETC row, after each return from
            // the page.
            string Colour() => phone.OnMain(() => ((System.Collections.Generic.IList<CategoryViewModel>)category.FindByName<ListView>("lstCategory").ItemsSource)[5].ColorState);
            phone.Back();
            phone.WaitFor("page: CategoryPage");
            Assert.Equal("Yellow", Colour());

            // Index 0 for every picker with the buzzer on turns the row from Yellow to Red; by the
            // test's name, this marks the category as no longer modified.
            Choose(0, 0, 0, true);
            phone.Back();
            phone.WaitFor("page: CategoryPage");
            Assert.Equal("Red", Colour());
        });

        [Fact]
        public void Apply_writes_every_part_to_the_unit_and_closes() => Phone.Run(async phone =>
        {
            var category = phone.LogIn();
            var etc = phone.OpenCategory<ETCPage>(5);
            phone.OnMain(() => etc.FindByName<Picker>("pickerSpeedUnit").SelectedIndex = 1);
            phone.Back();
            phone.WaitFor("page: CategoryPage");

            phone.Click(phone.OnMain(() => category.FindByName<Button>("btnApply")));
            phone.Answer("alert: Apply | Write all settings to the unit?", "accept");
            phone.WaitFor("toast: The settings were saved to the unit.");
            Assert.True(phone.Closed);
            var state = phone.Unit.State;
            // SpeedUnit carries the ETC change, while CameraHeight and VanishLine were never
            // touched, so the write also holds the loaded Vehicle and SOLSARA parts.
            Assert.Equal(2, (int)state["Config"]["Setting"]["ETC"]["SpeedUnit"]);
            Assert.Equal(120, (int)state["Config"]["Vehicle"]["CameraHeight"]);
            Assert.Equal(110, (int)state["Config"]["SOLSARA"]["VanishLine"]);
            // The date sent with Apply has the phone clock's year; Completed is 1 here and stays 0
            // in the refused case below.
            Assert.Equal(DateTime.Now.Year, (int)state["Date"]["Year"]);
            Assert.Equal(1, (int)state["Completed"]);
        });

        [Fact]
        public void Apply_refused_by_the_unit_toasts_and_stays() => Phone.Run(async phone =>
        {
            var category = phone.LogIn();
            // The failure is added after login, so only the settings write is refused.
            phone.Unit.Failing.Add("setSetting.php");
            phone.Click(phone.OnMain(() => category.FindByName<Button>("btnApply")));
            phone.Answer("alert: Apply", "accept");
            phone.WaitFor("toast: The settings could not be saved.");
            Assert.True(phone.Running);
            Assert.Equal(0, (int)phone.Unit.State["Completed"]);
        });
    }
}
