/*
 * Holds one person's identifier and name, a day and pass number, and that person's DayEvent items.
 */
namespace Core.Models
{
    public class PersonDetails
    {
        public double personId { get; set; }
        public string personName { get; set; }
        public int day { get; set; }
        public int pass { get; set; }
        public ObservableCollectionFast<DayEvent> events { get; set; }
    }
}
