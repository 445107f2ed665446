/*
 * Data models and two pages for an app that exchanges JSON with a server. Each view-model property
 * carries a Newtonsoft.Json attribute that fixes its key, so renaming a C# member leaves the wire
 * name unchanged. The settings classes nest into one tree: SettingsViewModel holds
 * SettingsVehicle, SettingsSOLSARA and SettingsSetting, which hold smaller groups. Every node in
 * that tree has a Clone that builds a new object and recurses into children, and an Equal that
 * compares member by member and stops at the first mismatch; together they let a caller snapshot a
 * tree and later test whether it changed. MainPage loads its layout from XAML, and FrontCameraPage
 * reaches the server through the running App.
 */
using System;
using SelvaLix.Resx;

using Xamarin.Forms;

namespace SelvaLix {
	/// <summary>
	/// Ties the class to its markup at Pages\MainPage.xaml; the page's controls and layout are
	/// declared there, not in this class.
	/// </summary>
	[global::Xamarin.Forms.Xaml.XamlFilePathAttribute ("Pages\\MainPage.xaml")]
	public class MainPage : global::Xamarin.Forms.ContentPage {

		/// <summary>
		/// The constructor does nothing but load the XAML, so any named element from the markup
		/// exists only once InitializeComponent has returned.
		/// </summary>
		public MainPage ()
		{
			InitializeComponent ();
		}

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private void InitializeComponent ()
		{
			// The type argument tells the loader which XAML belongs to this page; the markup is
			// then parsed and applied to this instance.
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof (global::SelvaLix.MainPage));
		}
	}
}



namespace SelvaLix
{
    /// <summary>
    /// Deserialized shape of an init-info message; each property is read from the JSON key of the
    /// same name, and Result is a plain bool taken straight from the JSON, as on the other models
    /// here.
    /// </summary>
    public class InitInfoViewModel
    {
        [Newtonsoft.Json.JsonProperty("ProductName")]
        public string ProductName { get; set; }
        [Newtonsoft.Json.JsonProperty("SerialNumber")]
        public string SerialNumber { get; set; }
        [Newtonsoft.Json.JsonProperty("Language")]
        public string Language { get; set; }
        [Newtonsoft.Json.JsonProperty("Version")]
        public string Version { get; set; }   //profile version
        [Newtonsoft.Json.JsonProperty("KiwiVersion")]
        public string KiwiVersion { get; set; }   //kiwi version
        [Newtonsoft.Json.JsonProperty("Result")]
        public bool Result { get; set; }
    }
}





namespace SelvaLix
{
    /// <summary>
    /// Fields fall into three groups by prefix, Info file fields, Analog fields and GPS fields,
    /// matching the three values listed in EmulatorType. All groups live side by side in one
    /// object.
    /// </summary>
    public class VehicleInfoViewModel
    {
        /// <summary>
        /// Values of Type, in the order of the type page's tabs: file, analog GPIO, GPS.
        /// </summary>
        public static class EmulatorType
        {
            /// <summary>
            /// The constants are plain ints rather than an enum, so Type can hold any int and
            /// nothing here rejects a value outside 0 to 2.
            /// </summary>
            public const int LorvitraConnect = 0;
            public const int Rarslim = 1;
            public const int GPS = 2;
        }

        /// <summary>
        /// Compare this against the EmulatorType constants; the JSON carries the raw number.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Type")]
        public int Type { get; set; }      // v_info type, 0:empty file, 1:analog, 2:gps
        [Newtonsoft.Json.JsonProperty("InfoFilePath")]
        public string InfoFilePath { get; set; }
        [Newtonsoft.Json.JsonProperty("InfoPathName")]
        public string InfoPathName { get; set; }
        [Newtonsoft.Json.JsonProperty("InfoFileName")]
        public string InfoFileName { get; set; }
        /// <summary>
        /// Newtonsoft.Json writes a byte array as a Base64 string and reads one back the same way,
        /// so file contents travel inside the JSON text at about four characters per three bytes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("InfoFileArray")]
        public byte[] InfoFileArray { get; set; }
        [Newtonsoft.Json.JsonProperty("AnalogSpeedFactor")]
        public int AnalogSpeedFactor { get; set; }
        /// <summary>
        /// Turn and brake polarities are kept separately for the analog and GPS groups, so changing
        /// Type leaves the other group's values in place.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("AnalogLeftTurnSignalPolarity")]
        public bool AnalogLeftTurnSignalPolarity { get; set; }
        [Newtonsoft.Json.JsonProperty("AnalogRightTurnSignalPolarity")]
        public bool AnalogRightTurnSignalPolarity { get; set; }
        [Newtonsoft.Json.JsonProperty("AnalogBrakeSignalPolarity")]
        public bool AnalogBrakeSignalPolarity { get; set; }
        [Newtonsoft.Json.JsonProperty("AnalogRPMFactor")]
        public int AnalogRPMFactor { get; set; }

        /// <summary>
        /// GPS counterparts of the analog polarity and RPM fields above; the GPS group has no speed
        /// factor of its own.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("GPSLeftTurnSignalPolarity")]
        public bool GPSLeftTurnSignalPolarity { get; set; }
        [Newtonsoft.Json.JsonProperty("GPSRightTurnSignalPolarity")]
        public bool GPSRightTurnSignalPolarity { get; set; }
        [Newtonsoft.Json.JsonProperty("GPSBrakeSignalPolarity")]
        public bool GPSBrakeSignalPolarity { get; set; }
        [Newtonsoft.Json.JsonProperty("GPSRPMFactor")]
        public int GPSRPMFactor { get; set; }
    }
}




namespace SelvaLix
{
    /// <summary>
    /// One sample of vehicle state: speed and RPM as ints in the units noted, the other members as
    /// on/off flags.
    /// </summary>
    public class VehicleDataViewModel
    {
        /// <summary>
        /// With mm/h, 36 km/h is stored as 36,000,000; the int limit of 2,147,483,647 caps the
        /// speed near 2,147 km/h.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Speed")]
        public int Speed { get; set; }      // unit: mm/h
        [Newtonsoft.Json.JsonProperty("LeftSignal")]
        public bool LeftSignal { get; set; }
        [Newtonsoft.Json.JsonProperty("RightSignal")]
        public bool RightSignal { get; set; }
        [Newtonsoft.Json.JsonProperty("RPM")]
        public int RPM { get; set; }             // unit: rpm
        [Newtonsoft.Json.JsonProperty("Brake")]
        public bool Brake { get; set; }
        [Newtonsoft.Json.JsonProperty("Wiper")]
        public bool Wiper { get; set; }
    }
}





namespace SelvaLix
{
    /// <summary>
    /// The JsonObject attribute gives this contract an id but does not set the key under which a
    /// parent stores it; DateModel stores it under Date through its own JsonProperty.
    /// </summary>
    [Newtonsoft.Json.JsonObject("Date")]
    public class DateViewModel
    {
        [Newtonsoft.Json.JsonProperty("Year")]
        public int Year { get; set; }
        [Newtonsoft.Json.JsonProperty("Month")]
        public int Month { get; set; }
        [Newtonsoft.Json.JsonProperty("Day")]
        public int Day { get; set; }
        [Newtonsoft.Json.JsonProperty("Hour")]
        public int Hour { get; set; }
        [Newtonsoft.Json.JsonProperty("Min")]
        public int Min { get; set; }

        /// <summary>
        /// Copies all five fields into a new instance; every field is an int, so the copy shares
        /// nothing with the original and later edits to either stay apart.
        /// </summary>
        public DateViewModel Clone()
        {
            DateViewModel p = new DateViewModel();

            p.Year = Year;
            p.Month = Month;
            p.Day = Day;
            p.Hour = Hour;
            p.Min = Min;

            return p;
        }

        /// <summary>
        /// Value comparison, separate from object.Equals, which this class does not override. A
        /// null argument gives false. Fields are checked from Year down to Min and the first
        /// difference returns false, so two values that differ only in Min pass four checks and
        /// fail at the last.
        /// </summary>
        public bool Equal(DateViewModel p)
        {
            if (p == null)
            {
                return false;
            }

            if (Year != p.Year)
            {
                return false;
            }

            if (Month != p.Month)
            {
                return false;
            }

            if (Day != p.Day)
            {
                return false;
            }

            if (Hour != p.Hour)
            {
                return false;
            }

            if (Min != p.Min)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Wraps a DateViewModel together with the Result flag under the keys Date and Result.
    /// </summary>
    [Newtonsoft.Json.JsonObject("DateModel")]
    public class DateModel
    {
        [Newtonsoft.Json.JsonProperty("Date")]
        public DateViewModel Date { get; set; }
        [Newtonsoft.Json.JsonProperty("Result")]
        public bool Result { get; set; }

        /// <summary>
        /// The copy carries Date only; Result starts as false in the new instance.
        /// </summary>
        public DateModel Clone()
        {
            DateModel p = new DateModel();

            // A null Date (a failed read) clones to a null Date, as Equal below accepts.
            p.Date = Date?.Clone();

            return p;
        }

        /// <summary>
        /// Result takes no part in the comparison, so two models that differ only in Result count
        /// as equal.
        /// </summary>
        public bool Equal(DateModel p)
        {
            if (p == null)
            {
                return false;
            }

            // Two null Dates count as equal and a null on one side only does not; otherwise the
            // check goes to DateViewModel.Equal, which also returns false when p.Date is null.
            if (this.Date == null ? p.Date != null : !this.Date.Equal(p.Date))
            {
                return false;
            }

            return true;
        }
    }
}





namespace SelvaLix
{
    /// <summary>
    /// Width and Height are strings in this model, so a caller that needs numbers has to parse
    /// them.
    /// </summary>
    [Newtonsoft.Json.JsonObject("CameraImage")]
    public class CameraImageViewModel
    {
        [Newtonsoft.Json.JsonProperty("Address")]
        public string Address { get; set; }
        [Newtonsoft.Json.JsonProperty("Width")]
        public string Width { get; set; }
        [Newtonsoft.Json.JsonProperty("Height")]
        public string Height { get; set; }
    }

    /// <summary>
    /// Front and Rear each hold one image description; if a key is absent from the JSON,
    /// Newtonsoft.Json leaves that property null.
    /// </summary>
    [Newtonsoft.Json.JsonObject("CameraImageInfo")]
    public class CameraImageInfoViewModel
    {
        [Newtonsoft.Json.JsonProperty("Front")]
        public CameraImageViewModel Front { get; set; }
        [Newtonsoft.Json.JsonProperty("Rear")]
        public CameraImageViewModel Rear { get; set; }
        [Newtonsoft.Json.JsonProperty("Result")]
        public bool Result { get; set; }
    }
}






namespace SelvaLix
{
    /// <summary>
    /// Three string entries under the keys Type1, Type2 and Type3.
    /// </summary>
    [Newtonsoft.Json.JsonObject("SoundType")]
    public class SoundTypeViewModel
    {
        [Newtonsoft.Json.JsonProperty("Type1")]
        public string Type1 { get; set; }
        [Newtonsoft.Json.JsonProperty("Type2")]
        public string Type2 { get; set; }
        [Newtonsoft.Json.JsonProperty("Type3")]
        public string Type3 { get; set; }
    }

    /// <summary>
    /// One SoundTypeViewModel per key LDW, FCW and PCW, the same three keys whose settings classes
    /// (SettingLDW, SettingFCW, SettingPCW) carry a SoundType int.
    /// </summary>
    [Newtonsoft.Json.JsonObject("SoundTypeInfo")]
    public class SoundTypeInfoViewModel
    {
        [Newtonsoft.Json.JsonProperty("LDW")]
        public SoundTypeViewModel LDW { get; set; }
        [Newtonsoft.Json.JsonProperty("FCW")]
        public SoundTypeViewModel FCW { get; set; }
        [Newtonsoft.Json.JsonProperty("PCW")]
        public SoundTypeViewModel PCW { get; set; }
    }
}






namespace SelvaLix
{
    /// <summary>
    /// Min and Max bound a range; the model itself does not check that Min is not above Max.
    /// </summary>
    [Newtonsoft.Json.JsonObject("LineRange")]
    public class LineRangeViewModel
    {
        [Newtonsoft.Json.JsonProperty("Min")]
        public int Min { get; set; }
        [Newtonsoft.Json.JsonProperty("Max")]
        public int Max { get; set; }
    }

    /// <summary>
    /// Pairs a range for the vanish line with one for the hood line; SettingsSOLSARA stores a
    /// single int under each of these key names instead of a range.
    /// </summary>
    [Newtonsoft.Json.JsonObject("GuideLine")]
    public class GuideLineViewModel
    {
        [Newtonsoft.Json.JsonProperty("VanishLine")]
        public LineRangeViewModel VanishLine { get; set; }
        [Newtonsoft.Json.JsonProperty("HoodLine")]
        public LineRangeViewModel HoodLine { get; set; }
        [Newtonsoft.Json.JsonProperty("Result")]
        public bool Result { get; set; }
    }
}




namespace SelvaLix
{
    /// <summary>
    /// A single int under the key Factor, serialized as an object with that one member.
    /// </summary>
    [Newtonsoft.Json.JsonObject("Factor")]
    public class FactorViewModel
    {
        [Newtonsoft.Json.JsonProperty("Factor")]
        public int Factor { get; set; }
    }
}






namespace SelvaLix
{
    /// <summary>
    /// Vehicle geometry for the settings tree, all ints. LengthUnit is stored next to the lengths;
    /// nothing in this class converts lengths between units.
    /// </summary>
    [Newtonsoft.Json.JsonObject("Vehicle")]
    public class SettingsVehicle
    {
        [Newtonsoft.Json.JsonProperty("CameraHeight")]
        public int CameraHeight { get; set; }
        [Newtonsoft.Json.JsonProperty("CameraCenter")]
        public int CameraCenter { get; set; }
        [Newtonsoft.Json.JsonProperty("VehicleWidth")]
        public int VehicleWidth { get; set; }
        [Newtonsoft.Json.JsonProperty("Cam2WheelLength")]
        public int Cam2WheelLength { get; set; }
        [Newtonsoft.Json.JsonProperty("Cam2BumperLength")]
        public int Cam2BumperLength { get; set; }
        [Newtonsoft.Json.JsonProperty("LengthUnit")]
        public int LengthUnit { get; set; }

        /// <summary>
        /// Value copy of all six ints into a new instance.
        /// </summary>
        public SettingsVehicle Clone()
        {
            SettingsVehicle p = new SettingsVehicle();

            p.CameraHeight = CameraHeight;
            p.CameraCenter = CameraCenter;
            p.VehicleWidth = VehicleWidth;
            p.Cam2WheelLength = Cam2WheelLength;
            p.Cam2BumperLength = Cam2BumperLength;
            p.LengthUnit = LengthUnit;

            return p;
        }

        /// <summary>
        /// A null argument or any differing field gives false; all six fields must match for true.
        /// </summary>
        public bool Equal(SettingsVehicle p)
        {
            if (p == null)
            {
                return false;
            }

            if (CameraHeight != p.CameraHeight)
            {
                return false;
            }

            if (CameraCenter != p.CameraCenter)
            {
                return false;
            }

            if (VehicleWidth != p.VehicleWidth)
            {
                return false;
            }

            if (Cam2WheelLength != p.Cam2WheelLength)
            {
                return false;
            }

            if (Cam2BumperLength != p.Cam2BumperLength)
            {
                return false;
            }

            if (LengthUnit != p.LengthUnit)
            {
                return false;
            }

            return true;
        }
    }
}





namespace SelvaLix
{
    /// <summary>
    /// Settings for the LDW group: an enable flag, a speed level, separate left and right
    /// sensitivity levels, a repeat flag and a sound type number.
    /// </summary>
    [Newtonsoft.Json.JsonObject("LDW")]
    public class SettingLDW
    {
        [Newtonsoft.Json.JsonProperty("Enable")]
        public bool Enable { get; set; }
        [Newtonsoft.Json.JsonProperty("ActiveSpeedLevel")]
        public int ActiveSpeedLevel { get; set; }
        [Newtonsoft.Json.JsonProperty("LeftSensitivityLevel")]
        public int LeftSensitivityLevel { get; set; }
        [Newtonsoft.Json.JsonProperty("RightSensitivityLevel")]
        public int RightSensitivityLevel { get; set; }
        [Newtonsoft.Json.JsonProperty("Repeat")]
        public bool Repeat { get; set; }
        [Newtonsoft.Json.JsonProperty("SoundType")]
        public int SoundType { get; set; }

        /// <summary>
        /// Copies each of the six value members, so the new object is independent of this one.
        /// </summary>
        public SettingLDW Clone()
        {
            SettingLDW p = new SettingLDW();

            p.Enable = Enable;
            p.ActiveSpeedLevel = ActiveSpeedLevel;
            p.LeftSensitivityLevel = LeftSensitivityLevel;
            p.RightSensitivityLevel = RightSensitivityLevel;
            p.Repeat = Repeat;
            p.SoundType = SoundType;

            return p;
        }

        /// <summary>
        /// Checks all six members in declaration order; the first difference, or a null argument,
        /// returns false.
        /// </summary>
        public bool Equal(SettingLDW p)
        {
            if (p == null)
            {
                return false;
            }

            if (Enable != p.Enable)
            {
                return false;
            }

            if (ActiveSpeedLevel != p.ActiveSpeedLevel)
            {
                return false;
            }

            if (LeftSensitivityLevel != p.LeftSensitivityLevel)
            {
                return false;
            }

            if (RightSensitivityLevel != p.RightSensitivityLevel)
            {
                return false;
            }

            if (Repeat != p.Repeat)
            {
                return false;
            }

            if (SoundType != p.SoundType)
            {
                return false;
            }

            return true;
        }
    }
}




namespace SelvaLix
{
    /// <summary>
    /// Settings for the FCW group; unlike SettingSDA it also has EnableTTC3, SyncWithBrake and a
    /// sound type.
    /// </summary>
    [Newtonsoft.Json.JsonObject("FCW")]
    public class SettingFCW
    {
        [Newtonsoft.Json.JsonProperty("Enable")]
        public bool Enable { get; set; }
        [Newtonsoft.Json.JsonProperty("SensitivityLevel")]
        public int SensitivityLevel { get; set; }
        [Newtonsoft.Json.JsonProperty("EnableTTC3")]
        public bool EnableTTC3 { get; set; }
        [Newtonsoft.Json.JsonProperty("Repeat")]
        public bool Repeat { get; set; }
        [Newtonsoft.Json.JsonProperty("SyncWithBrake")]
        public bool SyncWithBrake { get; set; }
        [Newtonsoft.Json.JsonProperty("SoundType")]
        public int SoundType { get; set; }

        /// <summary>
        /// Assigns Repeat before EnableTTC3, unlike the declaration order; the order has no effect
        /// because each assignment copies one independent value.
        /// </summary>
        public SettingFCW Clone()
        {
            SettingFCW p = new SettingFCW();

            p.Enable = Enable;
            p.SensitivityLevel = SensitivityLevel;
            p.Repeat = Repeat;
            p.EnableTTC3 = EnableTTC3;
            p.SyncWithBrake = SyncWithBrake;
            p.SoundType = SoundType;

            return p;
        }

        /// <summary>
        /// Compares the six members in declaration order and returns false at the first difference
        /// or for null.
        /// </summary>
        public bool Equal(SettingFCW p)
        {
            if (p == null)
            {
                return false;
            }

            if (Enable != p.Enable)
            {
                return false;
            }

            if (SensitivityLevel != p.SensitivityLevel)
            {
                return false;
            }

            if (EnableTTC3 != p.EnableTTC3)
            {
                return false;
            }

            if (Repeat != p.Repeat)
            {
                return false;
            }

            if (SyncWithBrake != p.SyncWithBrake)
            {
                return false;
            }

            if (SoundType != p.SoundType)
            {
                return false;
            }

            return true;
        }
    }
}






namespace SelvaLix
{
    /// <summary>
    /// Settings for the SDA group; it has ReAlert but no SoundType, which is why
    /// SoundTypeInfoViewModel has no SDA key.
    /// </summary>
    [Newtonsoft.Json.JsonObject("SDA")]
    public class SettingSDA
    {
        [Newtonsoft.Json.JsonProperty("Enable")]
        public bool Enable { get; set; }
        [Newtonsoft.Json.JsonProperty("SensitivityLevel")]
        public int SensitivityLevel { get; set; }
        [Newtonsoft.Json.JsonProperty("Repeat")]
        public bool Repeat { get; set; }
        [Newtonsoft.Json.JsonProperty("ReAlert")]
        public bool ReAlert { get; set; }

        /// <summary>
        /// Copies the two flags, the level and ReAlert into a new instance.
        /// </summary>
        public SettingSDA Clone()
        {
            SettingSDA p = new SettingSDA();

            p.Enable = Enable;
            p.SensitivityLevel = SensitivityLevel;
            p.Repeat = Repeat;
            p.ReAlert = ReAlert;

            return p;
        }

        /// <summary>
        /// All four members must match; null returns false.
        /// </summary>
        public bool Equal(SettingSDA p)
        {
            if (p == null)
            {
                return false;
            }

            if (Enable != p.Enable)
            {
                return false;
            }

            if (SensitivityLevel != p.SensitivityLevel)
            {
                return false;
            }

            if (Repeat != p.Repeat)
            {
                return false;
            }

            if (ReAlert != p.ReAlert)
            {
                return false;
            }

            return true;
        }
    }
}




namespace SelvaLix
{
    /// <summary>
    /// Enable flag plus a sound type number for the PCW group.
    /// </summary>
    [Newtonsoft.Json.JsonObject("PCW")]
    public class SettingPCW
    {
        [Newtonsoft.Json.JsonProperty("Enable")]
        public bool Enable { get; set; }
        [Newtonsoft.Json.JsonProperty("SoundType")]
        public int SoundType { get; set; }

        /// <summary>
        /// Two-member value copy.
        /// </summary>
        public SettingPCW Clone()
        {
            SettingPCW p = new SettingPCW();

            p.Enable = Enable;
            p.SoundType = SoundType;

            return p;
        }

        /// <summary>
        /// Equal only when both Enable and SoundType match.
        /// </summary>
        public bool Equal(SettingPCW p)
        {
            if (p == null)
            {
                return false;
            }

            if (Enable != p.Enable)
            {
                return false;
            }

            if (SoundType != p.SoundType)
            {
                return false;
            }

            return true;
        }
    }
}




namespace SelvaLix
{
    /// <summary>
    /// Enable flag plus a sensitivity level for the FPW group.
    /// </summary>
    [Newtonsoft.Json.JsonObject("FPW")]
    public class SettingFPW
    {
        [Newtonsoft.Json.JsonProperty("Enable")]
        public bool Enable { get; set; }
        [Newtonsoft.Json.JsonProperty("SensitivityLevel")]
        public int SensitivityLevel { get; set; }

        /// <summary>
        /// Two-member value copy.
        /// </summary>
        public SettingFPW Clone()
        {
            SettingFPW p = new SettingFPW();

            p.Enable = Enable;
            p.SensitivityLevel = SensitivityLevel;

            return p;
        }

        /// <summary>
        /// Equal only when both Enable and SensitivityLevel match.
        /// </summary>
        public bool Equal(SettingFPW p)
        {
            if (p == null)
            {
                return false;
            }

            if (Enable != p.Enable)
            {
                return false;
            }

            if (SensitivityLevel != p.SensitivityLevel)
            {
                return false;
            }

            return true;
        }
    }
}





namespace SelvaLix
{
    /// <summary>
    /// Holds just an enable flag for the FVS group.
    /// </summary>
    [Newtonsoft.Json.JsonObject("FVS")]
    public class SettingFVS
    {
        [Newtonsoft.Json.JsonProperty("Enable")]
        public bool Enable { get; set; }

        /// <summary>
        /// Copies the single flag.
        /// </summary>
        public SettingFVS Clone()
        {
            SettingFVS p = new SettingFVS();

            p.Enable = Enable;

            return p;
        }

        /// <summary>
        /// Equal when the flag matches and the argument is not null.
        /// </summary>
        public bool Equal(SettingFVS p)
        {
            if (p == null)
            {
                return false;
            }

            if (Enable != p.Enable)
            {
                return false;
            }

            return true;
        }
    }
}





namespace SelvaLix
{
    /// <summary>
    /// Groups two line positions with one settings object per feature. The feature members are
    /// public fields rather than properties; Newtonsoft.Json serializes them the same way through
    /// their JsonProperty attributes.
    /// </summary>
    [Newtonsoft.Json.JsonObject("SOLSARA")]
    public class SettingsSOLSARA
    {
        [Newtonsoft.Json.JsonProperty("VanishLine")]
        public int VanishLine { get; set; }
        [Newtonsoft.Json.JsonProperty("HoodLine")]
        public int HoodLine { get; set; }
        [Newtonsoft.Json.JsonProperty("LDW")]
        public SettingLDW LDW;
        [Newtonsoft.Json.JsonProperty("FCW")]
        public SettingFCW FCW;
        [Newtonsoft.Json.JsonProperty("SDA")]
        public SettingSDA SDA;
        [Newtonsoft.Json.JsonProperty("PCW")]
        public SettingPCW PCW;
        [Newtonsoft.Json.JsonProperty("FPW")]
        public SettingFPW FPW;
        [Newtonsoft.Json.JsonProperty("FVS")]
        public SettingFVS FVS;

        /// <summary>
        /// Fills every child so a freshly built instance can be cloned and compared at once; Clone
        /// and Equal dereference each child without testing it for null.
        /// </summary>
        public SettingsSOLSARA()
        {
            LDW = new SettingLDW();
            FCW = new SettingFCW();
            SDA = new SettingSDA();
            PCW = new SettingPCW();
            FPW = new SettingFPW();
            FVS = new SettingFVS();
        }

        /// <summary>
        /// The constructor of the new instance already builds six default children; each is then
        /// replaced by a clone of this instance's child, so no child object is shared between
        /// original and copy.
        /// </summary>
        public SettingsSOLSARA Clone()
        {
            SettingsSOLSARA p = new SettingsSOLSARA();

            p.VanishLine = VanishLine;
            p.HoodLine = HoodLine;
            p.LDW = LDW.Clone();
            p.FCW = FCW.Clone();
            p.SDA = SDA.Clone();
            p.PCW = PCW.Clone();
            p.FPW = FPW.Clone();
            p.FVS = FVS.Clone();

            return p;
        }

        /// <summary>
        /// Checks the two ints first, then each child in declaration order; a child's Equal returns
        /// false when the other side's child is null.
        /// </summary>
        public bool Equal(SettingsSOLSARA p)
        {
            if (p == null)
            {
                return false;
            }

            if (VanishLine != p.VanishLine)
            {
                return false;
            }

            if (HoodLine != p.HoodLine)
            {
                return false;
            }

            if (!LDW.Equal(p.LDW))
            {
                return false;
            }

            if (!FCW.Equal(p.FCW))
            {
                return false;
            }

            if (!SDA.Equal(p.SDA))
            {
                return false;
            }

            if (!PCW.Equal(p.PCW))
            {
                return false;
            }

            if (!FPW.Equal(p.FPW))
            {
                return false;
            }

            if (!FVS.Equal(p.FVS))
            {
                return false;
            }

            return true;
        }
    }
}






namespace SelvaLix
{
    /// <summary>
    /// DVR settings: a time zone string, a voice recording flag, a gravity sensitivity level, a log
    /// flag and a record ratio.
    /// </summary>
    [Newtonsoft.Json.JsonObject("DVR")]
    public class SettingDVR
    {
        [Newtonsoft.Json.JsonProperty("Timezone")]
        public string Timezone { get; set; }
        [Newtonsoft.Json.JsonProperty("VoiceRecording")]
        public bool VoiceRecording { get; set; }
        [Newtonsoft.Json.JsonProperty("GravitySensitivityLevel")]
        public int GravitySensitivityLevel { get; set; }
        [Newtonsoft.Json.JsonProperty("DrivingLogWithVideoFile")]
        public bool DrivingLogWithVideoFile { get; set; }
        [Newtonsoft.Json.JsonProperty("RecordRatio")]
        public int RecordRatio { get; set; }

        /// <summary>
        /// The Timezone string reference is copied as is; strings are immutable, so sharing it
        /// cannot let one object change the other.
        /// </summary>
        public SettingDVR Clone()
        {
            SettingDVR p = new SettingDVR();

            p.Timezone = Timezone;
            p.VoiceRecording = VoiceRecording;
            p.GravitySensitivityLevel = GravitySensitivityLevel;
            p.DrivingLogWithVideoFile = DrivingLogWithVideoFile;
            p.RecordRatio = RecordRatio;

            return p;
        }

        public bool Equal(SettingDVR p)
        {
            if (p == null)
            {
                return false;
            }

            // The string != operator compares contents, so two separately read strings with the
            // same text match, and two nulls also match.
            if (Timezone != p.Timezone)
            {
                return false;
            }

            if (VoiceRecording != p.VoiceRecording)
            {
                return false;
            }

            if (GravitySensitivityLevel != p.GravitySensitivityLevel)
            {
                return false;
            }

            if (DrivingLogWithVideoFile != p.DrivingLogWithVideoFile)
            {
                return false;
            }

            if (RecordRatio != p.RecordRatio)
            {
                return false;
            }

            return true;
        }
    }
}




namespace SelvaLix
{
    /// <summary>
    /// FMS settings, all ints, including members whose names read like on/off switches; any number
    /// round-trips unchanged.
    /// </summary>
    [Newtonsoft.Json.JsonObject("FMS")]
    public class SettingFMS
    {
        [Newtonsoft.Json.JsonProperty("SpeedLimitWarningLevel")]
        public int SpeedLimitWarningLevel { get; set; }
        [Newtonsoft.Json.JsonProperty("TransmitDataViaRs232")]
        public int TransmitDataViaRs232 { get; set; }
        [Newtonsoft.Json.JsonProperty("LockVolumeButtonControl")]
        public int LockVolumeButtonControl { get; set; }
        [Newtonsoft.Json.JsonProperty("BreakTimeAlarmLevel")]
        public int BreakTimeAlarmLevel { get; set; }
        [Newtonsoft.Json.JsonProperty("VibrationLDW")]
        public int VibrationLDW { get; set; }
        [Newtonsoft.Json.JsonProperty("VibrationFCW")]
        public int VibrationFCW { get; set; }
        [Newtonsoft.Json.JsonProperty("VibrationPCW")]
        public int VibrationPCW { get; set; }

        /// <summary>
        /// Copies all seven ints into a new instance.
        /// </summary>
        public SettingFMS Clone()
        {
            SettingFMS p = new SettingFMS();

            p.SpeedLimitWarningLevel = SpeedLimitWarningLevel;
            p.TransmitDataViaRs232 = TransmitDataViaRs232;
            p.LockVolumeButtonControl = LockVolumeButtonControl;
            p.BreakTimeAlarmLevel = BreakTimeAlarmLevel;
            p.VibrationLDW = VibrationLDW;
            p.VibrationFCW = VibrationFCW;
            p.VibrationPCW = VibrationPCW;

            return p;
        }

        /// <summary>
        /// Seven int comparisons in declaration order; the first difference, or a null argument,
        /// gives false.
        /// </summary>
        public bool Equal(SettingFMS p)
        {
            if (p == null)
            {
                return false;
            }

            if (SpeedLimitWarningLevel != p.SpeedLimitWarningLevel)
            {
                return false;
            }

            if (TransmitDataViaRs232 != p.TransmitDataViaRs232)
            {
                return false;
            }

            if (LockVolumeButtonControl != p.LockVolumeButtonControl)
            {
                return false;
            }

            if (BreakTimeAlarmLevel != p.BreakTimeAlarmLevel)
            {
                return false;
            }

            if (VibrationLDW != p.VibrationLDW)
            {
                return false;
            }

            if (VibrationFCW != p.VibrationFCW)
            {
                return false;
            }

            if (VibrationPCW != p.VibrationPCW)
            {
                return false;
            }

            return true;
        }
    }
}




namespace SelvaLix
{
    /// <summary>
    /// Miscellaneous settings: speed unit and video format as ints, language as a string, and a
    /// speaker flag.
    /// </summary>
    [Newtonsoft.Json.JsonObject("ETC")]
    public class SettingETC
    {
        [Newtonsoft.Json.JsonProperty("SpeedUnit")]
        public int SpeedUnit { get; set; }
        [Newtonsoft.Json.JsonProperty("VideoOutputFormat")]
        public int VideoOutputFormat { get; set; }
        [Newtonsoft.Json.JsonProperty("Language")]
        public string Language { get; set; }
        [Newtonsoft.Json.JsonProperty("IndicatorSpeaker")]
        public bool IndicatorSpeaker { get; set; }

        /// <summary>
        /// Copies the four members; Language shares the immutable string.
        /// </summary>
        public SettingETC Clone()
        {
            SettingETC p = new SettingETC();

            p.SpeedUnit = SpeedUnit;
            p.VideoOutputFormat = VideoOutputFormat;
            p.Language = Language;
            p.IndicatorSpeaker = IndicatorSpeaker;

            return p;
        }

        public bool Equal(SettingETC p)
        {
            if (p == null)
            {
                return false;
            }

            if (SpeedUnit != p.SpeedUnit)
            {
                return false;
            }

            if (VideoOutputFormat != p.VideoOutputFormat)
            {
                return false;
            }

            // Same content comparison as Timezone in SettingDVR: equal text or two nulls count as
            // the same.
            if (Language != p.Language)
            {
                return false;
            }

            if (IndicatorSpeaker != p.IndicatorSpeaker)
            {
                return false;
            }

            return true;
        }
    }
}




namespace SelvaLix
{
    /// <summary>
    /// Groups the DVR, FMS and ETC settings under the Setting key.
    /// </summary>
    [Newtonsoft.Json.JsonObject("Setting")]
    public class SettingsSetting
    {
        [Newtonsoft.Json.JsonProperty("DVR")]
        public SettingDVR DVR;
        [Newtonsoft.Json.JsonProperty("FMS")]
        public SettingFMS FMS;
        [Newtonsoft.Json.JsonProperty("ETC")]
        public SettingETC ETC;

        /// <summary>
        /// Builds all three children so Clone and Equal can use them directly.
        /// </summary>
        public SettingsSetting()
        {
            DVR = new SettingDVR();
            FMS = new SettingFMS();
            ETC = new SettingETC();
        }

        /// <summary>
        /// Replaces the constructor's default children with clones of this instance's children.
        /// </summary>
        public SettingsSetting Clone()
        {
            SettingsSetting p = new SettingsSetting();

            p.DVR = DVR.Clone();
            p.FMS = FMS.Clone();
            p.ETC = ETC.Clone();

            return p;
        }

        /// <summary>
        /// Checks DVR, then FMS, then ETC; the first mismatch returns false.
        /// </summary>
        public bool Equal(SettingsSetting p)
        {
            if (p == null)
            {
                return false;
            }

            if (!DVR.Equal(p.DVR))
            {
                return false;
            }

            if (!FMS.Equal(p.FMS))
            {
                return false;
            }

            if (!ETC.Equal(p.ETC))
            {
                return false;
            }

            return true;
        }
    }
}







namespace SelvaLix
{
    /// <summary>
    /// Root of the settings exchange. Vehicle, SOLSARA and Setting mirror the top-level JSON keys.
    /// </summary>
    public class SettingsViewModel
    {
        /// <summary>
        /// Children are public fields, initialized by the constructor; each maps to one top-level
        /// JSON key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Vehicle")]
        public SettingsVehicle Vehicle;
        [Newtonsoft.Json.JsonProperty("SOLSARA")]
        public SettingsSOLSARA SOLSARA;
        [Newtonsoft.Json.JsonProperty("Setting")]
        public SettingsSetting Setting;
        /// <summary>
        /// Result is a plain field; Clone leaves it false in the copy and Equal does not compare
        /// it, so only the three settings branches decide equality.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Result")]
        public bool Result;

        /// <summary>
        /// Builds the whole default tree: each of the three branches creates its own children in
        /// turn, giving a complete object with every field at its default value.
        /// </summary>
        public SettingsViewModel()
        {
            Vehicle = new SettingsVehicle();
            SOLSARA = new SettingsSOLSARA();
            Setting = new SettingsSetting();
        }

        /// <summary>
        /// Deep copy of all three branches; the nested Clone calls copy every level below them.
        /// </summary>
        public SettingsViewModel Clone()
        {
            SettingsViewModel p = new SettingsViewModel();

            p.Vehicle = Vehicle.Clone();
            p.SOLSARA = SOLSARA.Clone();
            p.Setting = Setting.Clone();

            return p;
        }

        /// <summary>
        /// Walks the whole tree depth first: Vehicle, then SOLSARA with its two ints and six
        /// children, then Setting with its three children. The first mismatch anywhere ends the
        /// walk with false, so true means every compared field at every level matched.
        /// </summary>
        public bool Equal(SettingsViewModel p)
        {
            if (p == null)
            {
                return false;
            }

            if (!Vehicle.Equal(p.Vehicle))
            {
                return false;
            }

            if (!SOLSARA.Equal(p.SOLSARA))
            {
                return false;
            }

            if (!Setting.Equal(p.Setting))
            {
                return false;
            }

            return true;
        }
    }
}






namespace SelvaLix
{
    /// <summary>
    /// Unlike the models above it has no JsonProperty attributes, so JSON for it would use the C#
    /// property names as keys.
    /// </summary>
    public class WiFiModel
    {
        public string SSID { get; set; }
        public string BSSID { get; set; }
        /// <summary>
        /// Level is an int and Signal a string; nothing here derives one from the other, so each
        /// must be set on its own.
        /// </summary>
        public int Level { get; set; }
		public string Signal { get; set; }
    }
    // End of WiFiModel
}





namespace SelvaLix
{
    /// <summary>
    /// Page built in code rather than XAML. The constructor stores the server URL, range and type
    /// passed in and caches the running App; on appearing the page sets its title.
    /// </summary>
    public class FrontCameraPage : ContentPage
    {
        /// <summary>
        /// Range bounds handed in by the caller and stored unchanged.
        /// </summary>
        public int  _Min;
        public int  _Max;
        public string   _urlServer;
        /// <summary>
        /// Set to false when the page leaves the screen.
        /// </summary>
        public bool _IsRunningTimer;
        public int  _Type;		// 0:ldw, 1:fcw, 2:sda

        /// <summary>
        /// Cached so the page can reach the App's _restServer without reading Application.Current
        /// again.
        /// </summary>
        public App  _App;

        public FrontCameraPage(string url, int nMin, int nMax, int nType)
        {
            _urlServer = url;
            _Min = nMin;
            _Max = nMax;
            _Type = nType;

            // The cast throws if the current application is of another type; a null Current gives
            // a null _App.
            _App = (App)Xamarin.Forms.Application.Current;
        }


        /// <summary>
        /// Declared async void, so a caller cannot await it; control returns to the caller at the
        /// first await while the server request is still pending.
        /// </summary>
        public async void ReverseCameraPosition()
        {
            await _App._restServer.setAsyncReverseCameraPosition();
        }

        /// <summary>
        /// The base call comes first, then the title is set from the AppResources string table each
        /// time the page appears.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            this.Title = AppResources.CameraPageFrontCamera;
        }

        /// <summary>
        /// Clearing the flag after the base call marks that the page is no longer showing.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _IsRunningTimer = false;
        }
    }
}
