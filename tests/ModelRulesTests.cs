/*
 * Checks the Day and Person rules on data built in memory, with no screen or server involved. The
 * rules covered are turning a day's summary text into hours, picking which day's worked time to
 * show, and marking days off the work schedule as holidays. PersonWith gives each test a Person
 * whose days share one month, so the day numbers and summaries are set directly.
 */
using System;
using System.Linq;
using Core;
using Core.Models;
using Xunit;

namespace Tests
{
    public class ModelRulesTests
    {
        /// <summary>
        /// Each tuple becomes one Day in argument order, so tests can reach days by position as
        /// well as by day number.
        /// </summary>
        static Person PersonWith(params (int day, string summary)[] days)
        {
            var person = new Person { days = new ObservableCollectionFast<Day>() };
            foreach (var (day, summary) in days)
                person.days.Add(new Day { dateTime = new DateTime(2026, 3, day), summaryResult = summary });
            return person;
        }

        [Fact]
        public void SummaryHoursReadsHoursAndMinutesAndZeroForNothing()
        {
            // "08:30" gives 8 hours plus 30/60, so 8.5; empty or non-time text gives 0 instead of
            // throwing.
            Assert.Equal(8.5, new Day { summaryResult = "08:30" }.summaryHours);
            Assert.Equal(0, new Day { summaryResult = "" }.summaryHours);
            Assert.Equal(0, new Day { summaryResult = "не время" }.summaryHours);
            // A span of 90 minutes stays in minutes in the short form rather than turning into
            // hours.
            Assert.Equal("90 мин", TimeSpan.FromMinutes(90).GetShortTimeSpan());
        }

        [Fact]
        public void WorkDayTimeShowsTheChosenDayOrTheLastWorkedOne()
        {
            // With no day chosen, day 4 has an empty summary, so the shown text belongs to day 3:
            // it starts with the day number and ends with the time.
            var person = PersonWith((2, "07:10"), (3, "09:05"), (4, ""));
            person.SetWorkDayTime();
            Assert.EndsWith("09:05", person.myWorkDayTime);
            Assert.StartsWith("3 ", person.myWorkDayTime);

            person.day = 2;
            person.SetWorkDayTime();
            Assert.EndsWith("07:10", person.myWorkDayTime);

            // Day 9 has no entry in the list, so the text becomes "--".
            person.day = 9;
            person.SetWorkDayTime();
            Assert.Equal("--", person.myWorkDayTime);
        }

        [Fact]
        public void CheckHolidaysMarksDaysOffTheScheduleAndKeepsThemWithoutOne()
        {
            var person = PersonWith((2, ""), (7, ""));
            person.daysToWork = new[] { 2 };
            person.CheckHolidays();
            Assert.Equal(new[] { false, true }, person.days.Select(d => d.IsHoliday));

            // With an empty schedule, CheckHolidays leaves an existing holiday mark in place
            // instead of clearing it.
            person.daysToWork = new int[0];
            person.days[0].IsHoliday = true;
            person.CheckHolidays();
            Assert.True(person.days[0].IsHoliday);
        }
    }
}
