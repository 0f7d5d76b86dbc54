/*
 * Looks up the localized string for a given key.
 */
namespace Core
{
    public interface ITranslate
    {
        string GetLocalizedString(string key);
    }
}
