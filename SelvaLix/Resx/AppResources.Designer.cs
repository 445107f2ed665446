namespace SelvaLix.Resx {
    using System;
    using System.Reflection;
    
    /// <summary>
    ///  다국어별 AppResources 객체 관리 클래스
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   다국어별 객체를 가져옴
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelvaLix.Resx.AppResources", typeof(AppResources).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   현재 스레드의 CurrentUICulture 속성을 해당 변환을 사용하여 모든 리소스 조회를 재정의합니다.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///  Advanced Set을 가져옴
        /// </summary>
        public static string ADASPageAdvancedSet {
            get {
                return ResourceManager.GetString("ADASPageAdvancedSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Front Collision Warning(FCW) 을 가져옴
        /// </summary>
        public static string ADASPageFCW {
            get {
                return ResourceManager.GetString("ADASPageFCW", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Function을 가져옴
        /// </summary>
        public static string ADASPageFCWFunction {
            get {
                return ResourceManager.GetString("ADASPageFCWFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Repeat Interval(sec)을 가져옴
        /// </summary>
        public static string ADASPageFCWRepeat {
            get {
                return ResourceManager.GetString("ADASPageFCWRepeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sensitivity를 가져옴
        /// </summary>
        public static string ADASPageFCWSensitivity {
            get {
                return ResourceManager.GetString("ADASPageFCWSensitivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sound Type을 가져옴
        /// </summary>
        public static string ADASPageFCWSoundType {
            get {
                return ResourceManager.GetString("ADASPageFCWSoundType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Sync with brake 을 가져옴
        /// </summary>
        public static string ADASPageFCWSyncWithBrake {
            get {
                return ResourceManager.GetString("ADASPageFCWSyncWithBrake", resourceCulture);
            }
        }
        
        /// <summary>
        ///   TTC3 을 가져옴
        /// </summary>
        public static string ADASPageFCWTTC3 {
            get {
                return ResourceManager.GetString("ADASPageFCWTTC3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Forward Parking Assist Warning(FPW)을 가져옴
        /// </summary>
        public static string ADASPageFPW {
            get {
                return ResourceManager.GetString("ADASPageFPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Detection range 을 가져옴
        /// </summary>
        public static string ADASPageFPWRange {
            get {
                return ResourceManager.GetString("ADASPageFPWRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Front Vehicle Start Alarm을 가져옴
        /// </summary>
        public static string ADASPageFrontVehicleStartAlarm {
            get {
                return ResourceManager.GetString("ADASPageFrontVehicleStartAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   LDWS 을 가져옴
        /// </summary>
        public static string ADASPageLDW {
            get {
                return ResourceManager.GetString("ADASPageLDW", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Activation Speed(km/h) 을 가져옴
        /// </summary>
        public static string ADASPageLDWActivationSpeed {
            get {
                return ResourceManager.GetString("ADASPageLDWActivationSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Function을 가져옴
        /// </summary>
        public static string ADASPageLDWFunction {
            get {
                return ResourceManager.GetString("ADASPageLDWFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Left sensitivity 을 가져옴
        /// </summary>
        public static string ADASPageLDWLeftSensitivity {
            get {
                return ResourceManager.GetString("ADASPageLDWLeftSensitivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Repeat 을 가져옴
        /// </summary>
        public static string ADASPageLDWRepeat {
            get {
                return ResourceManager.GetString("ADASPageLDWRepeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Right sensitivity을 가져옴
        /// </summary>
        public static string ADASPageLDWRightSensitivity {
            get {
                return ResourceManager.GetString("ADASPageLDWRightSensitivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Sound Type을 가져옴
        /// </summary>
        public static string ADASPageLDWSoundType {
            get {
                return ResourceManager.GetString("ADASPageLDWSoundType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Parking Collision Warning(PCW) 을 가져옴
        /// </summary>
        public static string ADASPagePCW {
            get {
                return ResourceManager.GetString("ADASPagePCW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Function을 가져옴
        /// </summary>
        public static string ADASPagePCWFunction {
            get {
                return ResourceManager.GetString("ADASPagePCWFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Sound Type을 가져옴
        /// </summary>
        public static string ADASPagePCWSoundType {
            get {
                return ResourceManager.GetString("ADASPagePCWSoundType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Speed Detection Alarm(SDA)을 가져옴
        /// </summary>
        public static string ADASPageSDA {
            get {
                return ResourceManager.GetString("ADASPageSDA", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Function을 가져옴
        /// </summary>
        public static string ADASPageSDAFunction {
            get {
                return ResourceManager.GetString("ADASPageSDAFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Speed Re-alert을 가져옴
        /// </summary>
        public static string ADASPageSDAReAlert {
            get {
                return ResourceManager.GetString("ADASPageSDAReAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Repeat Interval(sec) 을 가져옴
        /// </summary>
        public static string ADASPageSDARepeat {
            get {
                return ResourceManager.GetString("ADASPageSDARepeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Sensitivity 을 가져옴
        /// </summary>
        public static string ADASPageSDASensitivity {
            get {
                return ResourceManager.GetString("ADASPageSDASensitivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Base Line을 가져옴
        /// </summary>
        public static string CameraPageBase {
            get {
                return ResourceManager.GetString("CameraPageBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Camera Center를 가져옴
        /// </summary>
        public static string CameraPageCameraCenter {
            get {
                return ResourceManager.GetString("CameraPageCameraCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Camera Height를 가져옴
        /// </summary>
        public static string CameraPageCameraHeight {
            get {
                return ResourceManager.GetString("CameraPageCameraHeight", resourceCulture);
            }
        }

        public static string CameraPageCameraReverse
        {
            get
            {
                return ResourceManager.GetString("CameraPageCameraReverse", resourceCulture);
            }
        }

        /// Camera Position to Bumper를 가져옴
        public static string CameraPageCameraToBumper {
            get {
                return ResourceManager.GetString("CameraPageCameraToBumper", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Camera to Wheel을 가져옴
        /// </summary>
        public static string CameraPageCameraToWheel {
            get {
                return ResourceManager.GetString("CameraPageCameraToWheel", resourceCulture);
            }
        }

        public static string CameraPageFrontCamera
        {
            get
            {
                return ResourceManager.GetString("CameraPageFrontCamera", resourceCulture);
            }
        }

        /// <summary>
        ///  Hood Line을 가져옴
        /// </summary>
        public static string CameraPageHoodLine {
            get {
                return ResourceManager.GetString("CameraPageHoodLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Horizon Line을 가져옴
        /// </summary>
        public static string CameraPageHorizonLine {
            get {
                return ResourceManager.GetString("CameraPageHorizonLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Line을 가져옴
        /// </summary>
        public static string CameraPageLine {
            get {
                return ResourceManager.GetString("CameraPageLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Position을 가져옴
        /// </summary>
        public static string CameraPagePosition {
            get {
                return ResourceManager.GetString("CameraPagePosition", resourceCulture);
            }
        }

        public static string CameraPageRearCamera
        {
            get
            {
                return ResourceManager.GetString("CameraPageRearCamera", resourceCulture);
            }
        }

        /// <summary>
        ///  Vehicle Width을 가져옴
        /// </summary>
        public static string CameraPageVehicleWidth {
            get {
                return ResourceManager.GetString("CameraPageVehicleWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///  테스트 다이얼로그 A D A S 을 가져옴
        /// </summary>
        public static string CategoryPageADASContent {
            get {
                return ResourceManager.GetString("CategoryPageADASContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Apply 을 가져옴
        /// </summary>
        public static string CategoryPageApplyButton {
            get {
                return ResourceManager.GetString("CategoryPageApplyButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///  테스트 다이얼로그 Camera 을 가져옴
        /// </summary>
        public static string CategoryPageCameraContent {
            get {
                return ResourceManager.GetString("CategoryPageCameraContent", resourceCulture);
            }
        }
        
        /// <summary>
        /// 테스트 다이얼로그 리어 카메라 DVR 을 가져옴
        /// </summary>
        public static string CategoryPageDVRContent {
            get {
                return ResourceManager.GetString("CategoryPageDVRContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///  테스트 다이얼로그 ETC 을 가져옴
        /// </summary>
        public static string CategoryPageEtcContent {
            get {
                return ResourceManager.GetString("CategoryPageEtcContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///  테스트 다이얼로그 FMS 을 가져옴
        /// </summary>
        public static string CategoryPageFMSContent {
            get {
                return ResourceManager.GetString("CategoryPageFMSContent", resourceCulture);
            }
        }
        
        /// <summary>
        /// 테스트 다이얼로그 Vehicle 을 가져옴
        /// </summary>
        public static string CategoryPageVehicleContent {
            get {
                return ResourceManager.GetString("CategoryPageVehicleContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Camera Position을 가져옴
        /// </summary>
        public static string DVRPageBase {
            get {
                return ResourceManager.GetString("DVRPageBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Date & Time을 가져옴
        /// </summary>
        public static string DVRPageDateTime {
            get {
                return ResourceManager.GetString("DVRPageDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        /// Date 을 가져옴
        /// </summary>
        public static string DVRPageDateTimeDate {
            get {
                return ResourceManager.GetString("DVRPageDateTimeDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Time 을 가져옴
        /// </summary>
        public static string DVRPageDateTimeTime {
            get {
                return ResourceManager.GetString("DVRPageDateTimeTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Driving Log with video을 가져옴
        /// </summary>
        public static string DVRPageDrivingLogWithVideo {
            get {
                return ResourceManager.GetString("DVRPageDrivingLogWithVideo", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Gravity sensor Sensitivity을 가져옴
        /// </summary>
        public static string DVRPageGravitySensorSensitivity {
            get {
                return ResourceManager.GetString("DVRPageGravitySensorSensitivity", resourceCulture);
            }
        }
        
        /// <summary>
        /// Recording Ratio를 가져옴
        /// </summary>
        public static string DVRPageRecorfingRatio {
            get {
                return ResourceManager.GetString("DVRPageRecorfingRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Voice recording 을 가져옴
        /// </summary>
        public static string DVRPageVoiceRecording {
            get {
                return ResourceManager.GetString("DVRPageVoiceRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Base Line을 가져옴
        /// </summary>
        public static string ETCPageBase {
            get {
                return ResourceManager.GetString("ETCPageBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Guide Language을 가져옴
        /// </summary>
        public static string ETCPageGuideLanguage {
            get {
                return ResourceManager.GetString("ETCPageGuideLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  English 을 가져옴
        /// </summary>
        public static string ETCPageGuideLanguageEn {
            get {
                return ResourceManager.GetString("ETCPageGuideLanguageEn", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Español 을 가져옴
        /// </summary>
        public static string ETCPageGuideLanguageEs {
            get {
                return ResourceManager.GetString("ETCPageGuideLanguageEs", resourceCulture);
            }
        }
        
        /// <summary>
        ///  עברית 을 가져옴
        /// </summary>
        public static string ETCPageGuideLanguageHe {
            get {
                return ResourceManager.GetString("ETCPageGuideLanguageHe", resourceCulture);
            }
        }
        
        /// <summary>
        ///  日本 을 가져옴
        /// </summary>
        public static string ETCPageGuideLanguageJa {
            get {
                return ResourceManager.GetString("ETCPageGuideLanguageJa", resourceCulture);
            }
        }
        
        /// <summary>
        ///  한국 을 가져옴
        /// </summary>
        public static string ETCPageGuideLanguageKo {
            get {
                return ResourceManager.GetString("ETCPageGuideLanguageKo", resourceCulture);
            }
        }

        /// <summary>
        /// Engllish(USA) 을 가져옴
        /// </summary>
        public static string ETCPageGuideLanguageNo {
            get {
                return ResourceManager.GetString("ETCPageGuideLanguageNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///  中国 을 가져옴
        /// </summary>
        public static string ETCPageGuideLanguageZh {
            get {
                return ResourceManager.GetString("ETCPageGuideLanguageZh", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Indicator buzzer을 가져옴
        /// </summary>
        public static string ETCPageIndicatorBuzzer {
            get {
                return ResourceManager.GetString("ETCPageIndicatorBuzzer", resourceCulture);
            }
        }
        
        /// <summary>
        /// Speed Unit 을 가져옴
        /// </summary>
        public static string ETCPageSpeedUnit {
            get {
                return ResourceManager.GetString("ETCPageSpeedUnit", resourceCulture);
            }
        }

        /// <summary>
        ///  Video out format을 가져옴
        /// </summary>
        public static string ETCPageVedioOutFormat {
            get {
                return ResourceManager.GetString("ETCPageVedioOutFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Base Line을 가져옴
        /// </summary>
        public static string FMSPageBase {
            get {
                return ResourceManager.GetString("FMSPageBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Break Time Alarm을 가져옴
        /// </summary>
        public static string FMSPageBreakTimeAlarm {
            get {
                return ResourceManager.GetString("FMSPageBreakTimeAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        /// Turn On, Off
        /// </summary>
        public static string SwitchOff {
            get {
                return ResourceManager.GetString("SwitchOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Lock volume button control을 가져옴
        /// </summary>
        public static string FMSPageLockVolumeButtonControl {
            get {
                return ResourceManager.GetString("FMSPageLockVolumeButtonControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Speed Limit Warning을 가져옴
        /// </summary>
        public static string FMSPageSpeedLimitWarning {
            get {
                return ResourceManager.GetString("FMSPageSpeedLimitWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Transmit RS232 을 가져옴
        /// </summary>
        public static string FMSPageTransmitRS232 {
            get {
                return ResourceManager.GetString("FMSPageTransmitRS232", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Vibration device 을 가져옴
        /// </summary>
        public static string FMSPageVibrationDevice {
            get {
                return ResourceManager.GetString("FMSPageVibrationDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///  FCW의 경고 내용을 가져옴
        /// </summary>
        public static string FMSPageVibrationDeviceFCW {
            get {
                return ResourceManager.GetString("FMSPageVibrationDeviceFCW", resourceCulture);
            }
        }
        
        /// <summary>
        ///  LDW의 경고 내용을 가져옴
        /// </summary>
        public static string FMSPageVibrationDeviceLDW {
            get {
                return ResourceManager.GetString("FMSPageVibrationDeviceLDW", resourceCulture);
            }
        }
        
        /// <summary>
        ///  PCW의 경고 내용을 가져옴
        /// </summary>
        public static string FMSPageVibrationDevicePCW {
            get {
                return ResourceManager.GetString("FMSPageVibrationDevicePCW", resourceCulture);
            }
        }
        
        /// <summary>
        ///  티벨트 진동 모터를 테스트하는 버튼 라벨을 가져옴
        /// </summary>
        public static string FMSPageVibrationDeviceTest {
            get {
                return ResourceManager.GetString("FMSPageVibrationDeviceTest", resourceCulture);
            }
        }

        /// <summary>
        /// WiFi Enable을 가져옴
        /// </summary>
        public static string SOLSARAListPageWiFiEnable
        {
            get {
                return ResourceManager.GetString("SOLSARAListPageWiFiEnable", resourceCulture);
            }
        }

        /// <summary>
        /// Factory Reset 을 가져옴
        /// </summary>
        public static string MenuPageFactoryReset
        {
            get
            {
                return ResourceManager.GetString("MenuPageFactoryReset", resourceCulture);
            }
        }

        /// <summary>
        ///  Firmware Update 을 가져옴
        /// </summary>
        public static string MenuPageFirmwareUpdate
        {
            get
            {
                return ResourceManager.GetString("MenuPageFirmwareUpdate", resourceCulture);
            }
        }

        /// <summary>
        /// Preset 을 가져옴
        /// </summary>
        public static string MenuPagePreset
        {
            get
            {
                return ResourceManager.GetString("MenuPagePreset", resourceCulture);
            }
        }

        /// <summary>
        ///  LoginPage 로그인 버튼 텍스트를 가져옴
        /// </summary>
        public static string LoginPageLoginButton {
            get {
                return ResourceManager.GetString("LoginPageLoginButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///  LoginPage 딜러 버튼 텍스트 English을 가져옴
        /// </summary>
        public static string LoginPagePickerEn {
            get {
                return ResourceManager.GetString("LoginPagePickerEn", resourceCulture);
            }
        }
        
        /// <summary>
        ///  LoginPage 딜러 버튼 텍스트 Español을 가져옴
        /// </summary>
        public static string LoginPagePickerEs {
            get {
                return ResourceManager.GetString("LoginPagePickerEs", resourceCulture);
            }
        }
        
        /// <summary>
        ///  LoginPage 딜러 버튼 텍스트 日本을 가져옴
        /// </summary>
        public static string LoginPagePickerJa {
            get {
                return ResourceManager.GetString("LoginPagePickerJa", resourceCulture);
            }
        }
        
        /// <summary>
        ///  LoginPage 딜러 버튼 텍스트 한국을 가져옴
        /// </summary>
        public static string LoginPagePickerKo {
            get {
                return ResourceManager.GetString("LoginPagePickerKo", resourceCulture);
            }
        }
        
        /// <summary>
        ///  LoginPage 딜러 버튼 텍스트 Türk을 가져옴
        /// </summary>
        public static string LoginPagePickerTr {
            get {
                return ResourceManager.GetString("LoginPagePickerTr", resourceCulture);
            }
        }
        
        /// <summary>
        ///  LoginPage 딜러 버튼 텍스트 中国을 가져옴
        /// </summary>
        public static string LoginPagePickerZh {
            get {
                return ResourceManager.GetString("LoginPagePickerZh", resourceCulture);
            }
        }
        
        /// <summary>
        ///  오류 메시지 네트워크 문제를 가져옴
        /// </summary>
        public static string PopupCheckConnect {
            get {
                return ResourceManager.GetString("PopupCheckConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///  확인하고 선택한 항목을 삭제합니까 을 가져옴
        /// </summary>
        public static string PopupDelete {
            get {
                return ResourceManager.GetString("PopupDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///  앱 종료와 관련된 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupExit {
            get {
                return ResourceManager.GetString("PopupExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///  사용자 대화 상자 파일 목록 가져올 수 없습니다 을 가져옴
        /// </summary>
        public static string PopupFileVersion {
            get {
                return ResourceManager.GetString("PopupFileVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///  펌웨어 업데이트 성공 메시지 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupFWUpdate {
            get {
                return ResourceManager.GetString("PopupFWUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///  확인하고 선택한 항목을 적용합니까 을 가져옴
        /// </summary>
        public static string PopupLoad {
            get {
                return ResourceManager.GetString("PopupLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///  저장 확인 메시지 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage1 {
            get {
                return ResourceManager.GetString("PopupMessage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Camera Height Relative to Ground 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage10 {
            get {
                return ResourceManager.GetString("PopupMessage10", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Camera Center Horizontal Position 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage11 {
            get {
                return ResourceManager.GetString("PopupMessage11", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Camera Center to Wheel Center 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage12 {
            get {
                return ResourceManager.GetString("PopupMessage12", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Hood Line 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage13 {
            get {
                return ResourceManager.GetString("PopupMessage13", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Vehicle Width 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage14 {
            get {
                return ResourceManager.GetString("PopupMessage14", resourceCulture);
            }
        }
        
        /// <summary>
        ///  SDW Sensitivity Level 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage15 {
            get {
                return ResourceManager.GetString("PopupMessage15", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Detection Range 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage16 {
            get {
                return ResourceManager.GetString("PopupMessage16", resourceCulture);
            }
        }
        
        /// <summary>
        ///  PCW Sensitivity Level 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage17 {
            get {
                return ResourceManager.GetString("PopupMessage17", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Real Time Recording 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage18 {
            get {
                return ResourceManager.GetString("PopupMessage18", resourceCulture);
            }
        }
        
        /// <summary>
        ///  LDW Sensitivity Level 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage19 {
            get {
                return ResourceManager.GetString("PopupMessage19", resourceCulture);
            }
        }
        
        /// <summary>
        ///  저장 확인 메시지 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage2 {
            get {
                return ResourceManager.GetString("PopupMessage2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  LDW Activation Speed 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage20 {
            get {
                return ResourceManager.GetString("PopupMessage20", resourceCulture);
            }
        }
        
        /// <summary>
        ///  FCW ttc3 Level 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage21 {
            get {
                return ResourceManager.GetString("PopupMessage21", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Real Time Recording 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage22 {
            get {
                return ResourceManager.GetString("PopupMessage22", resourceCulture);
            }
        }
        
        /// <summary>
        ///  DVR 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage23 {
            get {
                return ResourceManager.GetString("PopupMessage23", resourceCulture);
            }
        }
        
        /// <summary>
        ///  DVR 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage24 {
            get {
                return ResourceManager.GetString("PopupMessage24", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Real Time Recording 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage25 {
            get {
                return ResourceManager.GetString("PopupMessage25", resourceCulture);
            }
        }
        
        /// <summary>
        ///  DVR 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage26 {
            get {
                return ResourceManager.GetString("PopupMessage26", resourceCulture);
            }
        }

        public static string PopupMessage27
        {
            get
            {
                return ResourceManager.GetString("PopupMessage27", resourceCulture);
            }
        }
        /// <summary>
        ///  Input MPH 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage28 {
            get {
                return ResourceManager.GetString("PopupMessage28", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Input KPH 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage29 {
            get {
                return ResourceManager.GetString("PopupMessage29", resourceCulture);
            }
        }
        
        /// <summary>
        ///  입력값 범위 오류 알림 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage3 {
            get {
                return ResourceManager.GetString("PopupMessage3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Input KPH to MPH 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage30 {
            get {
                return ResourceManager.GetString("PopupMessage30", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Input MPH to KPH 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage31 {
            get {
                return ResourceManager.GetString("PopupMessage31", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Speed Detection threshold over limit 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage32 {
            get {
                return ResourceManager.GetString("PopupMessage32", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Speed Detection threshold over limit 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage33 {
            get {
                return ResourceManager.GetString("PopupMessage33", resourceCulture);
            }
        }
        
        /// <summary>
        ///  경고 팝업 텍스트 – MPH 重设为默认值之前， 모든 수정하시겠습니까 을 가져옴
        /// </summary>
        public static string PopupMessage34 {
            get {
                return ResourceManager.GetString("PopupMessage34", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Input MPH to KPH 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage35 {
            get {
                return ResourceManager.GetString("PopupMessage35", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Input KPH to MPH 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage36 {
            get {
                return ResourceManager.GetString("PopupMessage36", resourceCulture);
            }
        }
        
        /// <summary>
        /// 입력 범위 오류를 팝업창으로 알림함 을 가져옴
        /// </summary>
        public static string PopupMessage37 {
            get {
                return ResourceManager.GetString("PopupMessage37", resourceCulture);
            }
        }
        
        /// <summary>
        /// 입력 범위 오류를 팝업창으로 알림함 을 가져옴
        /// </summary>
        public static string PopupMessage38 {
            get {
                return ResourceManager.GetString("PopupMessage38", resourceCulture);
            }
        }
        
        /// <summary>
        /// 입력 범위 오류를 팝업창으로 알림함 을 가져옴
        /// </summary>
        public static string PopupMessage39 {
            get {
                return ResourceManager.GetString("PopupMessage39", resourceCulture);
            }
        }
        
        /// <summary>
        /// 경고_펌웨어 업데이트 실패 메시지 팝업 텍스트 을 가져옴
        /// </summary>
        public static string PopupMessage4 {
            get {
                return ResourceManager.GetString("PopupMessage4", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Camera Horizontal Location 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage40 {
            get {
                return ResourceManager.GetString("PopupMessage40", resourceCulture);
            }
        }
        
        /// <summary>
        ///  경고 팝업 텍스트 – 정말로 뒷좌석 차량사양 공장 초기값으로 초기화합니까 을 가져옴
        /// </summary>
        public static string PopupMessage41 {
            get {
                return ResourceManager.GetString("PopupMessage41", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Message_FOTA Send State_DVR 을 가져옴
        /// </summary>
        public static string PopupMessage42 {
            get {
                return ResourceManager.GetString("PopupMessage42", resourceCulture);
            }
        }
        
        /// <summary>
        ///  경고 팝업 텍스트 – 정말로 DVR 환경설정 값을 공장 초기값으로 초기화합니까 을 가져옴
        /// </summary>
        public static string PopupMessage43 {
            get {
                return ResourceManager.GetString("PopupMessage43", resourceCulture);
            }
        }
        
        /// <summary>
        /// 경고_기존 저장된 모든 값이 덮어 쓰여집니다. 저장하시겠습니까? 을 가져옴
        /// </summary>
        public static string PopupMessage5 {
            get {
                return ResourceManager.GetString("PopupMessage5", resourceCulture);
            }
        }
        
        /// <summary>
        /// 경고_프리셋 값을 로딩하시겠습니까? 을 가져옴
        /// </summary>
        public static string PopupMessage6 {
            get {
                return ResourceManager.GetString("PopupMessage6", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Camera Height Relative to Ground 경고 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage7 {
            get {
                return ResourceManager.GetString("PopupMessage7", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Hood Line minimum 임계 범위 오류 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage8 {
            get {
                return ResourceManager.GetString("PopupMessage8", resourceCulture);
            }
        }
        
        /// <summary>
        ///  누적 주행거리 수정 확인 팝업 텍스트를 가져옴
        /// </summary>
        public static string PopupMessage9 {
            get {
                return ResourceManager.GetString("PopupMessage9", resourceCulture);
            }
        }
        
        /// <summary>
        ///  WPF_FW_MSG_20400 파일을 수정하시겠습니까 을 가져옴
        /// </summary>
        public static string PopupModify {
            get {
                return ResourceManager.GetString("PopupModify", resourceCulture);
            }
        }

        /// <summary>
        ///  팝업 텍스트 Apply을 가져옴
        /// </summary>
        public static string PopupApply {
            get {
                return ResourceManager.GetString("PopupApply", resourceCulture);
            }
        }

        /// <summary>
        /// 팝업 텍스트 Cancel을 가져옴
        /// </summary>
        public static string PopupCancel {
            get {
                return ResourceManager.GetString("PopupCancel", resourceCulture);
            }
        }

        /// <summary>
        /// 팝업 텍스트 Current Version을 가져옴
        /// </summary>
        public static string PopupCurrentVersion {
            get {
                return ResourceManager.GetString("PopupCurrentVersion", resourceCulture);
            }
        }

        /// <summary>
        /// 팝업 텍스트 Factory Reset을 가져옴
        /// </summary>
        public static string PopupFactoryReset {
            get {
                return ResourceManager.GetString("PopupFactoryReset", resourceCulture);
            }
        }

        /// <summary>
        /// 팝업 텍스트 NO을 가져옴
        /// </summary>
        public static string PopupNo {
            get {
                return ResourceManager.GetString("PopupNo", resourceCulture);
            }
        }

        /// <summary>
        ///  팝업 텍스트 OK을 가져옴
        /// </summary>
        public static string PopupOK {
            get {
                return ResourceManager.GetString("PopupOK", resourceCulture);
            }
        }

        /// <summary>
        ///  팝업 텍스트 Problem Connect을 가져옴
        /// </summary>
        public static string PopupProblemConnect {
            get {
                return ResourceManager.GetString("PopupProblemConnect", resourceCulture);
            }
        }

        /// <summary>
        /// 팝업 텍스트 Save을 가져옴
        /// </summary>
        public static string PopupSave {
            get {
                return ResourceManager.GetString("PopupSave", resourceCulture);
            }
        }

        /// <summary>
        ///  팝업 텍스트 Yes을 가져옴
        /// </summary>
        public static string PopupYes {
            get {
                return ResourceManager.GetString("PopupYes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Preset Empty를 가져옴
        /// </summary>
        public static string PresetPageEmpty {
            get {
                return ResourceManager.GetString("PresetPageEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        /// Modify를 가져옴
        /// </summary>
        public static string PresetPageModify {
            get {
                return ResourceManager.GetString("PresetPageModify", resourceCulture);
            }
        }
        
        /// <summary>
        /// 'Save'을 가져옴
        /// </summary>
        public static string PresetPageSave {
            get {
                return ResourceManager.GetString("PresetPageSave", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title을 가져옴
        /// </summary>
        public static string PresetPageTitle {
            get {
                return ResourceManager.GetString("PresetPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title Name을 가져옴
        /// </summary>
        public static string PresetPageTitleEmpty {
            get {
                return ResourceManager.GetString("PresetPageTitleEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        /// Turn On, Off
        /// </summary>
        public static string SwitchOn {
            get {
                return ResourceManager.GetString("SwitchOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///  항목 버튼 텍스트 ADAS을 가져옴
        /// </summary>
        public static string TitleADAS {
            get {
                return ResourceManager.GetString("TitleADAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  항목 버튼 텍스트 Camera Position을 가져옴
        /// </summary>
        public static string TitleCamera {
            get {
                return ResourceManager.GetString("TitleCamera", resourceCulture);
            }
        }
        
        /// <summary>
        ///  항목 버튼 텍스트 DVR 을 가져옴
        /// </summary>
        public static string TitleDVR {
            get {
                return ResourceManager.GetString("TitleDVR", resourceCulture);
            }
        }
        
        /// <summary>
        ///  항목 버튼 텍스트 ETC 을 가져옴
        /// </summary>
        public static string TitleEtc {
            get {
                return ResourceManager.GetString("TitleEtc", resourceCulture);
            }
        }
        
        /// <summary>
        ///  항목 버튼 텍스트 FMS 을 가져옴
        /// </summary>
        public static string TitleFMS {
            get {
                return ResourceManager.GetString("TitleFMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  항목 버튼 텍스트 Vehicle 을 가져옴
        /// </summary>
        public static string TitleVehicle {
            get {
                return ResourceManager.GetString("TitleVehicle", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 라벨 텍스트 브레이크 을 가져옴
        /// </summary>
        public static string VehicleInfoTestPageBrake {
            get {
                return ResourceManager.GetString("VehicleInfoTestPageBrake", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 라벨 텍스트 교정 을 가져옴
        /// </summary>
        public static string VehicleInfoTestPageCalibration {
            get {
                return ResourceManager.GetString("VehicleInfoTestPageCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 라벨 텍스트 교정1000 을 가져옴
        /// </summary>
        public static string VehicleInfoTestPageCalibration1000 {
            get {
                return ResourceManager.GetString("VehicleInfoTestPageCalibration1000", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 라벨 텍스트 교정40 을 가져옴
        /// </summary>
        public static string VehicleInfoTestPageCalibration40 {
            get {
                return ResourceManager.GetString("VehicleInfoTestPageCalibration40", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 라벨 텍스트 RPM 을 가져옴
        /// </summary>
        public static string VehicleInfoTestPageRPM {
            get {
                return ResourceManager.GetString("VehicleInfoTestPageRPM", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 라벨 텍스트 속도 을 가져옴
        /// </summary>
        public static string VehicleInfoTestPageSpeed {
            get {
                return ResourceManager.GetString("VehicleInfoTestPageSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 라벨 텍스트 테스트 을 가져옴
        /// </summary>
        public static string VehicleInfoTestPageTitle {
            get {
                return ResourceManager.GetString("VehicleInfoTestPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 라벨 텍스트 아날로그로 변환 을 가져옴
        /// </summary>
        public static string VehicleInfoTestPageToAnalog {
            get {
                return ResourceManager.GetString("VehicleInfoTestPageToAnalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 라벨 텍스트 TurnSignalL 을 가져옴
        /// </summary>
        public static string VehicleInfoTestPageTurnSignalL {
            get {
                return ResourceManager.GetString("VehicleInfoTestPageTurnSignalL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 라벨 텍스트 TurnSignalR 을 가져옴
        /// </summary>
        public static string VehicleInfoTestPageTurnSignalR {
            get {
                return ResourceManager.GetString("VehicleInfoTestPageTurnSignalR", resourceCulture);
            }
        }
        
        /// <summary>
        ///  차량 정보 타입선택 항목 라벨 텍스트 브레이크 을 가져옴
        /// </summary>
        public static string VehicleInfoTypePageBrake {
            get {
                return ResourceManager.GetString("VehicleInfoTypePageBrake", resourceCulture);
            }
        }
        
        /// <summary>
        ///  차량 정보 타입선택 항목 라벨 텍스트 파일 을 가져옴
        /// </summary>
        public static string VehicleInfoTypePageFile {
            get {
                return ResourceManager.GetString("VehicleInfoTypePageFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///  차량 정보 타입선택 항목 라벨 텍스트 파일이름 을 가져옴
        /// </summary>
        public static string VehicleInfoTypePageFileName {
            get {
                return ResourceManager.GetString("VehicleInfoTypePageFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///  차량 정보 타입선택 항목 라벨 텍스트 파일선택 을 가져옴
        /// </summary>
        public static string VehicleInfoTypePageFileSelect {
            get {
                return ResourceManager.GetString("VehicleInfoTypePageFileSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///  차량 정보 타입선택 항목 라벨 텍스트 GPIO 을 가져옴
        /// </summary>
        public static string VehicleInfoTypePageGPIO {
            get {
                return ResourceManager.GetString("VehicleInfoTypePageGPIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 라벨 텍스트 RPMFactor 을 가져옴
        /// </summary>
        public static string VehicleInfoTypePageRPMFactor {
            get {
                return ResourceManager.GetString("VehicleInfoTypePageRPMFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 라벨 텍스트 SpeedFactor 을 가져옴
        /// </summary>
        public static string VehicleInfoTypePageSpeedFactor {
            get {
                return ResourceManager.GetString("VehicleInfoTypePageSpeedFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///  차량 정보 타입선택 항목 라벨 텍스트 차량정보 을 가져옴
        /// </summary>
        public static string VehicleInfoTypePageTitle {
            get {
                return ResourceManager.GetString("VehicleInfoTypePageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///  차량 정보 타입선택 항목 라벨 텍스트 TurnSignalL 을 가져옴
        /// </summary>
        public static string VehicleInfoTypePageTurnSignalL {
            get {
                return ResourceManager.GetString("VehicleInfoTypePageTurnSignalL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  차량 정보 타입선택 항목 라벨 텍스트 TurnSignalR 을 가져옴
        /// </summary>
        public static string VehicleInfoTypePageTurnSignalR {
            get {
                return ResourceManager.GetString("VehicleInfoTypePageTurnSignalR", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 버튼 텍스트 테스트 을 가져옴
        /// </summary>
        public static string VehiclePageTest {
            get {
                return ResourceManager.GetString("VehiclePageTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 테스트 다이얼로그 텍스트 Test Info 을 가져옴
        /// </summary>
        public static string VehiclePageTestContent {
            get {
                return ResourceManager.GetString("VehiclePageTestContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 차량정보타입선택 버튼 텍스트 타입선택 을 가져옴
        /// </summary>
        public static string VehiclePageType {
            get {
                return ResourceManager.GetString("VehiclePageType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  나머지 항목 차량정보타입선택 다이얼로그 텍스트 Vehicle informaton을 가져옴
        /// </summary>
        public static string VehiclePageTypeContent {
            get {
                return ResourceManager.GetString("VehiclePageTypeContent", resourceCulture);
            }
        }
    }
}
