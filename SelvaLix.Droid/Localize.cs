/*
 * Maps the device's Android locale to a .NET CultureInfo and applies a chosen culture to the
 * current thread. GetCurrentCultureInfo tries the full locale name first, then a language-only
 * fallback, and finally English.
 */
using System;
using System.Globalization;
using System.Threading;
using Java.Util;
using SelvaLix.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(Localize))]

namespace SelvaLix.Droid
{
    class Localize : ILocalize
    {
        public void SetLocale(CultureInfo ci)
        {
            // Both the culture and the UI culture are set, so formatting and resource lookup
            // follow the same culture, on this thread only.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        public CultureInfo GetCurrentCultureInfo()
        {
            var netLanguage = "en";
            var androidLocale = Locale.Default;
            // Android writes locales as language_REGION, for example en_US; replacing the
            // underscore gives the .NET form en-US.
            netLanguage = AndroidToDotnetLanguage(androidLocale.ToString().Replace("_", "-"));

            CultureInfo ci = null;
            try
            {
                ci = new CultureInfo(netLanguage);
            }
            catch (CultureNotFoundException)
            {
                // The second attempt uses the LanguageCode from PlatformCulture, with gsw mapped
                // to de-CH; if that also fails, English is used.
                try
                {
                    ci = new CultureInfo(ToDotnetFallbackLanguage(new PlatformCulture(netLanguage)));
                }
                catch (CultureNotFoundException)
                {
                    ci = new CultureInfo("en");
                }
            }
            return ci;
        }

        string AndroidToDotnetLanguage(string androidLanguage)
        {
            var netLanguage = androidLanguage;
            switch (androidLanguage)
            {
                // These Android names are replaced with other .NET names; all other names pass
                // through unchanged.
                case "ms-BN":
                case "ms-MY":
                case "ms-SG":
                    netLanguage = "ms";
                    break;
                case "in-ID":
                    netLanguage = "id-ID";
                    break;
                case "gsw-CH":
                    netLanguage = "de-CH";
                    break;
            }
            return netLanguage;
        }

        string ToDotnetFallbackLanguage(PlatformCulture platCulture)
        {

            var netLanguage = platCulture.LanguageCode;
            switch (platCulture.LanguageCode)
            {
                case "gsw":
                    netLanguage = "de-CH";
                    break;
            }
            return netLanguage;
        }
    }
}
