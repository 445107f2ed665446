/*
 * Culture contract that reads the current CultureInfo and replaces it through SetLocale.
 */
namespace SelvaLix
{
    public interface ILocalize
    {
        System.Globalization.CultureInfo GetCurrentCultureInfo();
        void SetLocale(System.Globalization.CultureInfo ci);
    }
}
