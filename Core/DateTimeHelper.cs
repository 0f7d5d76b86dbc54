/*
 * Extension helpers that parse date text and format dates, times and minute durations, with all
 * display formatting done through one shared ru-RU culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core
{
    public static class DateTimeHelper
    {
        private static readonly System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("ru-RU");

        public static DateTime ParseDate(this string dateString)
        {
            // Parses with the current thread culture, not the ru-RU field, and throws
            // FormatException on unreadable text.
            return DateTime.Parse(dateString);
        }
        public static string GetMonthNameWithYear(this DateTime date)
        {
            return date.ToString("MMMM, yyyy", culture);
        }

        public static string GetDayWithMonthName(this DateTime date)
        {
            return date.ToString("d MMMM", culture);
        }

        public static string GetFullDateName(this DateTime date)
        {
            return date.ToString("D", culture);
        }

        public static string GetShortDate(this DateTime date)
        {
            return date.ToString("yyyy-M-d", culture);
        }

        public static IEnumerable<string> GetMonthNames()
        {
            // The culture's month-name array carries a thirteenth empty entry; filtering it out
            // leaves the twelve names.
            return culture.DateTimeFormat.MonthNames.Where(m => !m.Equals(string.Empty));
        }

        public static IEnumerable<string> GetYears(int startYear)
        {
            // Yields startYear through the current year inclusive, so a start two years back gives
            // three strings; a start one year ahead yields nothing, and any later start gives
            // Range a negative count, which throws.
            return Enumerable.Range(startYear, (DateTime.Now.Year - startYear) + 1).Select(i => i.ToString());
        }

        public static string GetShortTimeFormat(this DateTime date)
        {
            return date.ToString("HH:mm", culture);
        }


        public static string GetShortTimeSpan(this TimeSpan timespan)
        {
            // Truncates toward zero, so 90.9 minutes shows as 90.
            return (int)timespan.TotalMinutes + " мин";
        }
    }
}
