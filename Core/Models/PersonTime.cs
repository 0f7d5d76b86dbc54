/*
 * An hours and minutes pair with accompanying time interval text.
 */
namespace Core.Models
{
    public class PersonTime
    {
        public int hours { get; set; }
        public int minutes { get; set; }
        public string timeIntervalData { get; set; }
    }
}
