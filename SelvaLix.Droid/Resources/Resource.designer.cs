#pragma warning disable 1591
// Resource ids of the files under Resources/, in the form Xamarin.Android generates from them
// (kept in the tree, as Xamarin does).

[assembly: global::Android.Runtime.ResourceDesignerAttribute("SelvaLix.Droid.Resource", IsApplication=true)]

namespace SelvaLix.Droid
{
	public partial class Resource
	{
		public partial class Drawable
		{
			public const int icon = 2130837504;
			public const int icon_done = 2130837505;
			public const int icon_tap = 2130837506;
			public const int wifi_100 = 2130837507;
			public const int wifi_20 = 2130837508;
			public const int wifi_40 = 2130837509;
			public const int wifi_60 = 2130837510;
			public const int wifi_80 = 2130837511;
		}

		public partial class Layout
		{
			public const int CANFilePage = 2130903040;
			public const int FrontCameraPage = 2130903041;
			public const int HoodLinePage = 2130903042;
			public const int Tabbar = 2130903043;
			public const int Toolbar = 2130903044;
			public const int horizon_line = 2130903045;
			public const int preview = 2130903046;
		}

		public partial class Id
		{
			public const int btnRestart = 2131034112;
			public const int idImageView = 2131034113;
			public const int idTextView = 2131034114;
			public const int image = 2131034115;
			public const int sliding_tabs = 2131034116;
			public const int toolbar = 2131034117;
			public const int txtView = 2131034118;
		}

		public partial class Style
		{
			public const int MainTheme = 2131099648;
		}
	}
}
#pragma warning restore 1591
