/*
 * Two status bar appearances, Light and Dark, which an IStatusBarPage reports.
 */
namespace Core.Helpers
{
    public enum StatusBarStyle
    {
        Light,
        Dark
    }
}
