/*
 * Icon choice with two values: a calendar icon or none.
 */
namespace Core.Views
{
    public enum IconTypeEnum
    {
        Calendar,
        None
    }
}
