/*
 * Two orientations for a separator: vertical or horizontal.
 */
namespace Core.Views
{
    public enum SeparatorOrientation
    {
        Vertical,
        Horizontal
    }
}
