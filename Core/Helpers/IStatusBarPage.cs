/*
 * Lets a page report which of the two StatusBarStyle values it wants.
 */
namespace Core.Helpers
{
    public interface IStatusBarPage
    {
        StatusBarStyle StatusBarStyle { get; }
    }
}
