/*
 * Five switcher kinds: date, location, individual, user and day.
 */
namespace Core.Models
{
    public enum SwitcherType
    {
        Date,
        Location,
        Individual,
        User,
        Day
    }
}
