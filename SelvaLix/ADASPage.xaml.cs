/*
 * Edits a shared SettingsSOLSARA object through a page of switches and pickers grouped as LDW,
 * FCW, SDA, PCW, FPW and FVS. The constructor first copies the stored values onto the controls and
 * then sets _bIsLoad. From then on, each control's change handler writes its new value straight
 * back into the same object. Stored levels and sound types count from 1 while picker indices count
 * from 0, so reads subtract 1 and writes add 1. The LDW, FCW and PCW sound pickers also play a
 * preview clip, using sound info fetched in the background at construction.
 */
using Xamarin.Forms; 
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;

namespace SelvaLix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ADASPage : ContentPage
    {
        /// <summary>
        /// False while initialControl assigns the controls. Those programmatic assignments raise
        /// the change handlers, and this flag keeps the sound pickers from playing a preview when
        /// the page opens.
        /// </summary>
        bool _bIsLoad;
        SettingsSOLSARA _settingSOLSARA;
        /// <summary>
        /// Null until Init's fetch completes, and stays null if the fetch fails; the sound handlers
        /// skip the preview while it is null.
        /// </summary>
        SoundTypeInfoViewModel _soundType;
        readonly Task _initialTask;

        public ADASPage(ref SettingsSOLSARA solsaraSetting)
        {
            // Init starts the sound-info fetch without awaiting it. The task is kept in
            // _initialTask; a sound chosen before the fetch completes, or after it failed, is
            // stored without a preview.
            InitializeComponent();
            _initialTask = Init();
            // The ref parameter is copied into a field. Handlers mutate the shared SettingsSOLSARA
            // object directly, so the caller sees every edit without an explicit save step.
            _settingSOLSARA = solsaraSetting;
            // Runs after the field assignment because it reads _settingSOLSARA; calling it earlier
            // would dereference a null field.
            initialControl();
        }

        async Task Init()
        {
            // The result is assigned only when the await finishes, which may be after the user has
            // already changed a sound picker.
            _soundType = await ((App)App.Current)._restServer.getAsyncSoundInfo();
        }

        void initialControl()
        {
            // Assigning a control value can fire its handler below, which writes back the value
            // just read, so loading leaves the settings as they were.
            switchLDWFunction.On = _settingSOLSARA.LDW.Enable;
            // Stored level 2 selects index 1. A stored 0 gives index -1, which a Xamarin.Forms
            // Picker treats as no selection.
            pickerLDWActiveSpeed.SelectedIndex = _settingSOLSARA.LDW.ActiveSpeedLevel - 1;
            pickerLDWLeftSensitivity.SelectedIndex = _settingSOLSARA.LDW.LeftSensitivityLevel - 1;
            pickerLDWRightSensitivity.SelectedIndex = _settingSOLSARA.LDW.RightSensitivityLevel - 1;
            switchLDWRepeat.On = _settingSOLSARA.LDW.Repeat;
            pickerLDWSound.SelectedIndex = _settingSOLSARA.LDW.SoundType - 1;

            switchFCWFunction.On = _settingSOLSARA.FCW.Enable;
            pickerFCWSensitivity.SelectedIndex = _settingSOLSARA.FCW.SensitivityLevel - 1;
            switchFCWTTC3.On = _settingSOLSARA.FCW.EnableTTC3;
            switchFCWRepeat.On = _settingSOLSARA.FCW.Repeat;
            switchFCWSyncWithBrake.On = _settingSOLSARA.FCW.SyncWithBrake;
            App app = (App)App.Current;
            // The TTC3 switch is enabled here only for the M9_KOREA and M5P_KOREA model types; for
            // the others its enabled state is left unchanged, but its On value is still loaded
            // from the settings.
            if (app._MType == App.MType.M9_KOREA || app._MType == App.MType.M5P_KOREA)
            {
                switchFCWTTC3.IsEnabled = true;
            }
            pickerFCWSound.SelectedIndex = _settingSOLSARA.FCW.SoundType - 1;

            switchSDAFunction.On = _settingSOLSARA.SDA.Enable;
            pickerSDASensitivity.SelectedIndex = _settingSOLSARA.SDA.SensitivityLevel - 1;
            switchSDARepeat.On = _settingSOLSARA.SDA.Repeat;
            switchSDAReAlert.On = _settingSOLSARA.SDA.ReAlert;

            switchPCWFunction.On = _settingSOLSARA.PCW.Enable;
            pickerPCWSound.SelectedIndex = _settingSOLSARA.PCW.SoundType - 1;

            switchForwardProximityWarning.On = _settingSOLSARA.FPW.Enable;
            pickerFPWSensitivity.SelectedIndex = _settingSOLSARA.FPW.SensitivityLevel - 1;

            switchFrontVehicleStartAlarm.On = _settingSOLSARA.FVS.Enable;
            // Set last, so only changes made after loading trigger sound previews.
            _bIsLoad = true;
        }

        void switchLDWFunction_OnChanged(object sender, ToggledEventArgs e)
        {
            // Each handler writes directly into the shared settings object, with no validation or
            // undo, so edits take effect as soon as the control changes.
            _settingSOLSARA.LDW.Enable = switchLDWFunction.On;
        }

        void pickerLDWActiveSpeed_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _settingSOLSARA.LDW.ActiveSpeedLevel = pickerLDWActiveSpeed.SelectedIndex + 1;
        }

        void pickerLDWLeftSensitivity_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _settingSOLSARA.LDW.LeftSensitivityLevel = pickerLDWLeftSensitivity.SelectedIndex + 1;
        }

        void pickerLDWRightSensitivity_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _settingSOLSARA.LDW.RightSensitivityLevel = pickerLDWRightSensitivity.SelectedIndex + 1;
        }

        void switchLDWRepeat_OnChanged(object sender, ToggledEventArgs e)
        {
            _settingSOLSARA.LDW.Repeat = switchLDWRepeat.On;
        }

        void pickerLDWSound_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Stores the 1-based type first, then previews it: index 0 stores 1 and plays
            // _soundType.LDW.Type1. Nothing plays while loading, when the LDW sound info is
            // missing, or for types outside 1 to 3.
            _settingSOLSARA.LDW.SoundType = pickerLDWSound.SelectedIndex + 1;
            if (_bIsLoad && _soundType?.LDW != null)
            {
                if (_settingSOLSARA.LDW.SoundType == 1)
                    DependencyService.Get<IAudio>().PlayMp3File(_soundType.LDW.Type1);
                else if (_settingSOLSARA.LDW.SoundType == 2)
                    DependencyService.Get<IAudio>().PlayMp3File(_soundType.LDW.Type2);
                else if (_settingSOLSARA.LDW.SoundType == 3)
                    DependencyService.Get<IAudio>().PlayMp3File(_soundType.LDW.Type3);
            }
        }

        void switchFCWFunction_OnChanged(object sender, ToggledEventArgs e)
        {
            _settingSOLSARA.FCW.Enable = switchFCWFunction.On;
        }

        void pickerFCWSensitivity_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _settingSOLSARA.FCW.SensitivityLevel = pickerFCWSensitivity.SelectedIndex + 1;
        }

        void switchFCWTTC3_OnChanged(object sender, ToggledEventArgs e)
        {
            _settingSOLSARA.FCW.EnableTTC3 = switchFCWTTC3.On;
        }

        void switchFCWRepeat_OnChanged(object sender, ToggledEventArgs e)
        {
            _settingSOLSARA.FCW.Repeat = switchFCWRepeat.On;
        }

        void switchFCWSyncWithBrake_OnChanged(object sender, ToggledEventArgs e)
        {
            _settingSOLSARA.FCW.SyncWithBrake = switchFCWSyncWithBrake.On;
        }

        void pickerFCWSound_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same store-then-preview pattern as the LDW picker, but it reads the FCW entries of
            // the fetched sound info.
            _settingSOLSARA.FCW.SoundType = pickerFCWSound.SelectedIndex + 1;
            if (_bIsLoad && _soundType?.FCW != null)
            {
                if (_settingSOLSARA.FCW.SoundType == 1)
                    DependencyService.Get<IAudio>().PlayMp3File(_soundType.FCW.Type1);
                else if (_settingSOLSARA.FCW.SoundType == 2)
                    DependencyService.Get<IAudio>().PlayMp3File(_soundType.FCW.Type2);
                else if (_settingSOLSARA.FCW.SoundType == 3)
                    DependencyService.Get<IAudio>().PlayMp3File(_soundType.FCW.Type3);
            }
        }

        void switchSDAFunction_OnChanged(object sender, ToggledEventArgs e)
        {
            _settingSOLSARA.SDA.Enable = switchSDAFunction.On;
        }

        void pickerSDASensitivity_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _settingSOLSARA.SDA.SensitivityLevel = pickerSDASensitivity.SelectedIndex + 1;
        }

        void switchSDARepeat_OnChanged(object sender, ToggledEventArgs e)
        {
            _settingSOLSARA.SDA.Repeat = switchSDARepeat.On;
        }

        void switchSDAReAlert_OnChanged(object sender, ToggledEventArgs e)
        {
            _settingSOLSARA.SDA.ReAlert = switchSDAReAlert.On;
        }

        void switchPCWFunction_OnChanged(object sender, ToggledEventArgs e)
        {
            _settingSOLSARA.PCW.Enable = switchPCWFunction.On;
        }

        void pickerPCWSound_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same store-then-preview pattern, reading the PCW entries; index 2 stores type 3 and
            // plays Type3.
            _settingSOLSARA.PCW.SoundType = pickerPCWSound.SelectedIndex + 1;
            if (_bIsLoad && _soundType?.PCW != null)
            {
                if (_settingSOLSARA.PCW.SoundType == 1)
                    DependencyService.Get<IAudio>().PlayMp3File(_soundType.PCW.Type1);
                else if (_settingSOLSARA.PCW.SoundType == 2)
                    DependencyService.Get<IAudio>().PlayMp3File(_soundType.PCW.Type2);
                else if (_settingSOLSARA.PCW.SoundType == 3)
                    DependencyService.Get<IAudio>().PlayMp3File(_soundType.PCW.Type3);
            }
        }

        void switchForwardProximityWarning_OnChanged(object sender, ToggledEventArgs e)
        {
            _settingSOLSARA.FPW.Enable = switchForwardProximityWarning.On;
        }

        void pickerFPWSensitivity_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Like the other sensitivity pickers, this adds 1 to the index, so index 2 stores
            // level 3, and it plays no sound.
            _settingSOLSARA.FPW.SensitivityLevel = pickerFPWSensitivity.SelectedIndex + 1;
        }

        void switchFrontVehicleStartAlarm_OnChanged(object sender, ToggledEventArgs e)
        {
            // FVS has only this on/off value, which initialControl loads and this handler writes
            // back.
            _settingSOLSARA.FVS.Enable = switchFrontVehicleStartAlarm.On;
        }
    }
}
