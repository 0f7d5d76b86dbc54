/*
 * A day's work record in which the date parts, display strings and work-time values are all
 * derived from the single dateTime property.
 */
using System;
using Newtonsoft.Json;
using Core.Helpers;

namespace Core.Models
{
	public class Day
	{
        public Day()
        {

        }

        public DateTime dateTime { get; set; }

        /// <summary>
        /// Each setter rebuilds dateTime from the other two parts, so a value invalid for the
        /// current month or year, such as day 31 while month is 4, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int day { get { return dateTime.Day; } set { dateTime = new DateTime(dateTime.Year, dateTime.Month, value); } }
        public int month { get { return dateTime.Month; } set { dateTime = new DateTime(dateTime.Year, value, dateTime.Day); } }
        public int year { get { return dateTime.Year; } set { dateTime = new DateTime(value, dateTime.Month, dateTime.Day); } }
        public string summaryResult { get; set; }
        public string date { get { return DateTimeHelper.GetDayWithMonthName(dateTime); } set { dateTime = DateTimeHelper.ParseDate(value); } }
        public string dayAndMonthString { get { return DateTimeHelper.GetDayWithMonthName(dateTime); } }
		public DateTime summaryWorkTime
		{
			get
			{
				DateTime result;
				// Blank or unparsable text yields default(DateTime), which summaryHours reads as
				// no time recorded.
				return !string.IsNullOrWhiteSpace(summaryResult) && DateTime.TryParse(summaryResult, out result) ? 
					result : new DateTime();
			}
		}

		public double summaryHours
		{
			get
			{
				// Only the time of day counts: "7:45" gives 7 + 45/60 = 7.75 hours, and seconds
				// are dropped.
				return summaryWorkTime != new DateTime() ? summaryWorkTime.Hour + (double)summaryWorkTime.Minute / 60 : 0;
			}
		}



        public DateTime workDate
        {
            get
            {
                // Rebuilt from the part properties, so it equals dateTime with the time removed.
                return new DateTime(year, month, day);
            }
        }

        public bool IsHoliday { get; set; }

        public string start1 { get; set; }
        public string finish1 { get; set; }
        public WorkEvent @event { get; set; }

        public double workTimeInPercent { get; set; }
        public Xamarin.Forms.Color workTimeColor { get; set; }
        public string workTime { get; set; }
        public double dayTime { get; set; }
        public string eventText { get; set; }
    }
}
