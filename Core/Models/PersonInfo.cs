/*
 * Defines nameable records. Person holds a month of Day entries and derives a display line and
 * holiday flags from them. PersonLocation keeps an entry time, and PersonName pairs an id with a
 * name. In each type, a lower-case name property forwards to Name.
 */
using System;
using Newtonsoft.Json;
using System.Linq;
using Core.Helpers;

namespace Core.Models
{
	public class Person : INameable
	{
		public Person ()
		{
		}
        public double personId {
            get;
            set;
        }
		public string personName { get { return Name; } set { Name = value; } }
		public int day{ get; set; }
		public int month{ get; set; }
		public int year{ get; set; }
	
		public int daysInMonth{ get; set; }

		public string latestCalculatedDay{ get; set; }

		public PersonTime fullMonthTime{ get; set; }

		public int fullMonthTimeMinutes{ get; set; }

		public string fullTimeToView{ get; set; }


		public string myWorkDayTime{ get; set; }

		public bool isMe{ get; set; }

		public ObservableCollectionFast<string> groups{ get; set; }

		public ObservableCollectionFast<Day> days{ get; set; }

		public int[] daysToWork{ get; set; }

		public ObservableCollectionFast<Day> workDays { get { return days; } }


 

		public void SetWorkDayTime ()
		{
			// days must not be null. When day is above 0, the entry with that day number is used;
			// otherwise the last day with recorded hours is used. If neither exists, the line is
			// "--".
			if (days.Count > 0) {
				var d = day > 0 ? days.FirstOrDefault (_ => _.day == day) : LastWorkDay;
				myWorkDayTime = d != null ?  $"{d.dayAndMonthString} {d.summaryResult}" : "--" ;
			} else {
				myWorkDayTime = "--";
			}
		}

		public Day LastWorkDay {
			get {
				
				// Skips days whose summaryResult is blank, unparsable or zero hours.
				return days.LastOrDefault (i => i.summaryHours > 0);
			}
		}

		public void CheckHolidays ()
		{
			if (days != null && daysToWork != null && daysToWork.Length > 0) {
				foreach (var day in days) {
					// Days missing from daysToWork are flagged as holidays; when daysToWork is
					// null or empty, existing flags stay unchanged.
					day.IsHoliday = !daysToWork.Contains (day.day);
				}
			}
		}
	}


	public class PersonLocation : INameable
	{
		public PersonLocation ()
		{
		}

		public int personId{ get; set; }

		public string personName { get { return Name; } set { Name = value; } }

		public string timeEnter { get { return dateTime.ToString("HH:mm"); } set { dateTime = DateTimeHelper.ParseDate(value); } }

		public DateTime dateTime{ get; set; }


		public string timeSinceEnter {
			get {
				// Whole minutes since entry, truncated toward zero and followed by a fixed suffix.
				return (int)DateTime.Now.Subtract (dateTime).TotalMinutes + " мин";
			}
		}
	}

	public class PersonName : INameable
	{
		public PersonName ()
		{
		}

		public double id{ get; set; }

		public string name { get { return Name; } set { Name = value; } }
	}
}
