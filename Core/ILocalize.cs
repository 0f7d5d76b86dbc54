/*
 * Returns the current CultureInfo and applies a locale setting.
 */
using System.Globalization;

namespace Core
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale();
    }
}
