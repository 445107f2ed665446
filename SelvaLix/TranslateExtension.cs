using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvaLix
{
    [ContentProperty("Text")]
    internal class TranslateExtension : IMarkupExtension
    {
        /// <summary>
        /// Shared by every instance; stays null until SetLanguage runs, and while null each new
        /// instance takes the OS culture instead.
        /// </summary>
        static CultureInfo selectCi = null;
        private readonly CultureInfo ci;
        const string ResourceId = "SelvaLix.Resx.AppResources";
        static readonly Lazy<ResourceManager> ResMgr = new Lazy<ResourceManager>(() =>
            new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));

        public string Text { get; set; }

        /// <summary>
        /// The culture is captured once per instance, so a SetLanguage call only affects extensions
        /// created afterwards, not ones already built.
        /// </summary>
        public TranslateExtension()
        {
            // On other platforms ci stays null, and lookups then use the resource manager's
            // current UI culture.
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
            {
                if (selectCi == null)
                    ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo(); // Read culture information from OS and set ci.
                else
                    ci = selectCi;
            }
        }

        /// <summary>
        /// Index 1 to 5 picks Korean, Chinese, Japanese, Spanish or Turkish; any other value,
        /// including 0 or negative, picks English.
        /// </summary>
        public void SetLanguage(int index)
        {
            if (index == 1)
            {
                selectCi = new CultureInfo("ko");
            }
            else if (index == 2)
            {
                selectCi = new CultureInfo("zh");
            }
            else if (index == 3)
            {
                selectCi = new CultureInfo("ja");
            }
            else if (index == 4)
            {
                selectCi = new CultureInfo("es");
            }
            else if (index == 5)
            {
                selectCi = new CultureInfo("tr");
            }
            else
            {
                selectCi = new CultureInfo("en");
            }
        }

        public CultureInfo GetCultureInfo()
        {
            return ci;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return string.Empty;
            var translation = ResMgr.Value.GetString(Text, ci);
            // A missing resource key shows the key text itself rather than an empty string.
            if (translation == null)
            {
                translation = Text;
            }
            return translation;
        }
    }
}
