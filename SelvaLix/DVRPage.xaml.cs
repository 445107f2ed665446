/*
 * Shows recorder settings and a date, and writes each control change back into the settings object
 * held by the page. Controls are filled from the passed objects first, then each handler copies
 * its control's new value into the matching setting.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace SelvaLix {
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class DVRPage : ContentPage {
    SettingDVR _settingDVR = null;
    DateModel _Date = null;

    public DVRPage(ref SettingDVR dvrSetting, ref DateModel date) {
      InitializeComponent();

      _Date = date;
      _settingDVR = dvrSetting;

      // Runs after both fields are set, since handlers raised by these control assignments write
      // into _settingDVR.
      initialControl();
    }

    #region "private function"
    void initialControl() {
      switchVoiceRecording.On = _settingDVR.VoiceRecording;
      // Levels start at 1 but picker indices start at 0, so level 1 selects index 0; the handlers
      // add the 1 back.
      pickerGravitySensorSensitivity.SelectedIndex = _settingDVR.GravitySensitivityLevel - 1;
      switchDrivingLogWithVideo.On = _settingDVR.DrivingLogWithVideoFile;
      pickerRecordingRatio.SelectedIndex = _settingDVR.RecordRatio - 1;
      dateLabel.Text = string.Format("{0:0000}-{1:00}-{2:00}", _Date.Date.Year, _Date.Date.Month, _Date.Date.Day);
      // Each part is zero-padded, so hour 9 and minute 5 show as 09:05.
      timeLabel.Text = string.Format("{0:00}:{1:00}", _Date.Date.Hour, _Date.Date.Min);
    }
    #endregion

    #region "event fucntion"
    void switchVoiceRecording_OnChanged(object sender, ToggledEventArgs e)
    {
      _settingDVR.VoiceRecording = switchVoiceRecording.On;
    }

    void pickerGravitySensorSensitivity_SelectedIndexChanged(object sender, EventArgs e) {
      _settingDVR.GravitySensitivityLevel = pickerGravitySensorSensitivity.SelectedIndex + 1;
    }

    void switchDrivingLogWithVideo_OnChanged(object sender, ToggledEventArgs e) {
      _settingDVR.DrivingLogWithVideoFile = switchDrivingLogWithVideo.On;
    }

    void pickerRecordingRatio_SelectedIndexChanged(object sender, EventArgs e) {
      _settingDVR.RecordRatio = pickerRecordingRatio.SelectedIndex + 1;
    }
    #endregion
  }
}
