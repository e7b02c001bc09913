/*
 * Contract for getting and setting the culture used for localization.
 */
using System.Globalization;

namespace Catalogo
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale(CultureInfo ci);
    }
}
