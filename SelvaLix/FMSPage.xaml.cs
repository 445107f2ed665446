/*
 * Shows a form page for editing fleet-management settings, where each picker's selected index is
 * stored as an integer field of a SettingFMS object. The constructor loads the stored values into
 * the pickers, and each picker's change handler writes its new index back into that same object. A
 * button asks the app's REST server to run a vibration test.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvaLix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FMSPage : ContentPage
    {
        /// <summary>
        /// Holds the settings object that the change handlers write into, field by field.
        /// </summary>
        private SettingFMS _settingFMS;

        public FMSPage(ref SettingFMS fmsSetting)
        {
            // InitializeComponent must run before initialControl, because the pickers it fills are
            // created from the XAML here.
            InitializeComponent();
            _settingFMS = fmsSetting;
            initialControl();
        }
        /// <summary>
        /// Each setting value is used directly as a picker index, so 0 selects the first item in
        /// the picker's list.
        /// </summary>
        private void initialControl()
        {
            pickerSpeedLimitWarning.SelectedIndex = _settingFMS.SpeedLimitWarningLevel;
            pickerTransmitRS232.SelectedIndex = _settingFMS.TransmitDataViaRs232;
            pickerLockVolumeButtonControl.SelectedIndex = _settingFMS.LockVolumeButtonControl;
            pickerBreakTimeAlarm.SelectedIndex = _settingFMS.BreakTimeAlarmLevel;
            pickerLaneDepartureWarning.SelectedIndex = _settingFMS.VibrationLDW;
            pickerForwardCollisionWarning.SelectedIndex = _settingFMS.VibrationFCW;
            pickerPedestrianCollisionWarning.SelectedIndex = _settingFMS.VibrationPCW;
        }
        /// <summary>
        /// Each handler saves only its own field; Xamarin.Forms reports -1 when a picker has no
        /// selection.
        /// </summary>
        void pickerSpeedLimitWarning_SelectedIndexChanged(object sender, EventArgs e)
        {
            _settingFMS.SpeedLimitWarningLevel = pickerSpeedLimitWarning.SelectedIndex;
        }
        void pickerTransmitRS232_SelectedIndexChanged(object sender, EventArgs e)
        {
            _settingFMS.TransmitDataViaRs232 = pickerTransmitRS232.SelectedIndex;
        }
        void pickerLockVolumeButtonControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            _settingFMS.LockVolumeButtonControl = pickerLockVolumeButtonControl.SelectedIndex;
        }
        void pickerBreakTimeAlarm_SelectedIndexChanged(object sender, EventArgs e)
        {
            _settingFMS.BreakTimeAlarmLevel = pickerBreakTimeAlarm.SelectedIndex;
        }
        void pickerLaneDepartureWarning_SelectedIndexChanged(object sender, EventArgs e)
        {
            _settingFMS.VibrationLDW = pickerLaneDepartureWarning.SelectedIndex;
        }
        void pickerForwardCollisionWarning_SelectedIndexChanged(object sender, EventArgs e)
        {
            _settingFMS.VibrationFCW = pickerForwardCollisionWarning.SelectedIndex;
        }
        void pickerPedestrianCollisionWarning_SelectedIndexChanged(object sender, EventArgs e)
        {
            _settingFMS.VibrationPCW = pickerPedestrianCollisionWarning.SelectedIndex;
        }

        async void buttonTestVibration_Clicked(object sender, EventArgs e)
        {
            // The handler is async void, so the click returns while the test request is still
            // running.
            await ((App)App.Current)._restServer.setAsyncTestVibration();
        }
	}
}
