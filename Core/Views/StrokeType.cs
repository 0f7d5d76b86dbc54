/*
 * Three stroke patterns: solid, dotted and dashed.
 */
namespace Core.Views
{
    public enum StrokeType
    {
        Solid,
        Dotted,
        Dashed
    }
}
