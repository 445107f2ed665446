namespace SelvaLix.Droid
{
    /// <summary>
    /// A platform culture name; the language code is the part before the first '-', so "gsw-CH"
    /// gives "gsw".
    /// </summary>
    public class PlatformCulture
    {
        public PlatformCulture(string platformCultureString)
        {
            var dashIndex = platformCultureString.IndexOf('-');
            LanguageCode = dashIndex > 0 ? platformCultureString.Substring(0, dashIndex) : platformCultureString;
        }

        public string LanguageCode { get; private set; }
    }
}
