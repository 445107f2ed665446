/*
 * Shows one settings object's speed unit, video output format, voice guide language and indicator
 * sound, and keeps them in step with the page's controls. The constructor stores the passed
 * settings in _settingETC and calls initialControl. That method maps each stored value to a picker
 * index or a switch state. The event handlers then map each control change back onto the same
 * fields, so both mappings must match the item order of the pickers in the page markup.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvaLix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ETCPage : ContentPage
    {
        /// <summary>
        /// Settings object read by initialControl and written by every handler; it is set once, in
        /// the constructor.
        /// </summary>
        private SettingETC _settingETC;

        public ETCPage(ref SettingETC etcSetting)
        {
            // Must run before initialControl, because that method uses the named controls the
            // markup creates.
            InitializeComponent();
            _settingETC = etcSetting;

            //初始化ETCPage元件狀態
            initialControl();
        }

        /// <summary>
        /// Stored codes start at 1 rather than 0, so picker index = code − 1; for example,
        /// SpeedUnit 2 selects index 1. A value that matches no branch leaves the control's
        /// selection as it was.
        /// </summary>
        private void initialControl()
        {
            //速度單位
            if (_settingETC.SpeedUnit == 1)
            {
                pickerSpeedUnit.SelectedIndex = 0;
            }
            else if (_settingETC.SpeedUnit == 2)
            {
                pickerSpeedUnit.SelectedIndex = 1;
            }

            //影片輸出格式
            if (_settingETC.VideoOutputFormat == 1)
            {
                pickerVideoOutFormat.SelectedIndex = 0;
            }
            else if (_settingETC.VideoOutputFormat == 2)
            {
                pickerVideoOutFormat.SelectedIndex = 1;
            }

            //語音導引語系
            if (_settingETC.Language == "en")
            {
                pickerVoiceGuideLanguage.SelectedIndex = 0;
            }
            else if (_settingETC.Language == "ko")
            {
                pickerVoiceGuideLanguage.SelectedIndex = 1;
            }
            else if (_settingETC.Language == "zh")
            {
                pickerVoiceGuideLanguage.SelectedIndex = 2;
            }
            else if (_settingETC.Language == "es")
            {
                pickerVoiceGuideLanguage.SelectedIndex = 3;
            }
            else if (_settingETC.Language == "ja")
            {
                pickerVoiceGuideLanguage.SelectedIndex = 4;
            }
            else if (_settingETC.Language == "he")
            {
                pickerVoiceGuideLanguage.SelectedIndex = 5;
            }
            else if (_settingETC.Language == "N1")
            {
                pickerVoiceGuideLanguage.SelectedIndex = 6;
            }


            //指示音效
            if (_settingETC.IndicatorSpeaker)
            {
                switchIndicatorBuzzer.On = true;
            }
            else
            {
                switchIndicatorBuzzer.On = false;
            }

        }

        #region Event Handler

        /// <summary>
        /// Reverses the mapping in initialControl: index 0 writes 1 and index 1 writes 2. Any other
        /// index, such as -1 when nothing is selected, leaves SpeedUnit unchanged.
        /// </summary>
        private void pickerSpeedUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (pickerSpeedUnit.SelectedIndex == 0)
            {
                _settingETC.SpeedUnit = 1;
            }
            else if (pickerSpeedUnit.SelectedIndex == 1)
            {
                _settingETC.SpeedUnit = 2;
            }
        }

        /// <summary>
        /// Uses the same two-entry mapping as the speed unit, here for VideoOutputFormat.
        /// </summary>
        private void pickerVideoOutFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (pickerVideoOutFormat.SelectedIndex == 0)
            {
                _settingETC.VideoOutputFormat = 1;
            }
            else if (pickerVideoOutFormat.SelectedIndex == 1)
            {
                _settingETC.VideoOutputFormat = 2;
            }
        }

        /// <summary>
        /// Index 6 writes "N1"; an index outside 0–6 leaves Language unchanged.
        /// </summary>
        private void pickerVoiceGuideLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (pickerVoiceGuideLanguage.SelectedIndex == 0)
            {
                _settingETC.Language = "en";
            }
            else if (pickerVoiceGuideLanguage.SelectedIndex == 1)
            {
                _settingETC.Language = "ko";
            }
            else if (pickerVoiceGuideLanguage.SelectedIndex == 2)
            {
                _settingETC.Language = "zh";
            }
            else if (pickerVoiceGuideLanguage.SelectedIndex == 3)
            {
                _settingETC.Language = "es";
            }
            else if (pickerVoiceGuideLanguage.SelectedIndex == 4)
            {
                _settingETC.Language = "ja";
            }
            else if (pickerVoiceGuideLanguage.SelectedIndex == 5)
            {
                _settingETC.Language = "he";
            }
            else if (pickerVoiceGuideLanguage.SelectedIndex == 6)
            {
                _settingETC.Language = "N1";
            }
        }

        /// <summary>
        /// Copies the switch's current On state into IndicatorSpeaker instead of reading the value
        /// carried by the event arguments.
        /// </summary>
        private void switchIndicatorBuzzer_OnChanged(object sender, ToggledEventArgs e)
        {
            if (switchIndicatorBuzzer.On)
            {
                _settingETC.IndicatorSpeaker = true;
            }
            else
            {
                _settingETC.IndicatorSpeaker = false;
            }
        }

        #endregion Event Handler
    }
}
