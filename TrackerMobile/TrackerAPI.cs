/*
 * Static facade over one shared TrackerClient that every method uses. Most methods await the
 * matching client call and return its Data only when the response is non-null and marked Success,
 * otherwise null. GetAllPersonData also stamps year and month onto the returned persons and their
 * days before computing work-day time, and GetPersonData builds on it to pick one person. SetPass
 * is the exception: it hands back the raw ApiResponse.
 */
using System;
using System.Linq;
using Core;
using Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TrackerMobile
{
    public static class TrackerAPI
    {
        private static readonly TrackerClient client = new TrackerClient();



        public static async Task<PersonDetails> GetPersonDetails(int personId, int year, int month, int day)
        {

            // The client takes the date parts first and the person id last, unlike this method's
            // parameter order.
            var result = await client.GetPersonDetails(year,month,day,personId);


             return result!=null && result.Success ? result.Data:null;
        }

        public static async Task<List<Person>> GetAllPersonData(int year, int month)
        {
            var result = await client.GetPersonData(year, month);

            if (result != null && result.Success)
            {
                var data = result.Data;
                // All is used as a loop: each lambda returns true, so every person and every day
                // is visited.
                data.All(p =>
                {
                    // Year must be set before the inner loop, because each day copies p.year from
                    // here.
                    p.year = year;
                    p.days.All(d =>
                    {
                        // Days inherit month and year from their owning person.
                        d.month = p.month;
                        d.year = p.year;
                        return true;
                    });
                    p?.SetWorkDayTime();
                    return true;
                });
                return data;
            }

            return null;

        }
        public static async Task<List<PersonLocation>> GetPersonsInLocation(int location)
        {

            var result = await client.GetPersonsInLocation(location);


            return result!=null && result.Success ? result.Data : null;


        }
        public static async Task<List<PersonAttendance>> GetAttendanceData(int year, int month, int day)
        {

            var result = await client.GetAttendanceData(year, month, day);
            

             return result!=null && result.Success ? result.Data : null;

        }
        public static async Task<List<Pass>> GetAssignedPassesData(int year, int month)
        {

            var result = await client.GetAssignedPassesData(year, month);

            return result!=null && result.Success ? result.Data : null;

        }
        public static async Task<List<TempPass>> GetTempPassesData(int year, int month, int day, int userId)
        { 

            var result = await client.GetTempPassesData(year, month, day, userId);

            return result!=null && result.Success ? result.Data : null;
        }
        public static async Task<List<PersonWithPass>> GetPersonsWithPassData()
        {

  
            var result = await client.GetPersonsWithPassData();

            return result!=null && result.Success ? result.Data : null;


        }
        /// <summary>
        /// passId defaults to -1; the response is returned unwrapped, so callers must check Success
        /// themselves.
        /// </summary>
        public static async Task<ApiResponse<bool>> SetPass(string date, string userId, int passId = -1)
        {
            return await client.SetPass(date, userId, passId);
        }
        public static async Task<Person> GetPersonData(int year, int month, double personId = 0)
        {

            var result = await GetAllPersonData(year, month);

            Person person;

            if (result == null)
                return null;

            // A single returned person is taken as-is, whatever personId was passed.
            if (result.Count == 1)
                person = result[0];
            else
            {
                // Ids are doubles, so they match within Constants.Epsilon; with no id given, the
                // entry flagged isMe is chosen, or null if none.
                person = personId > 0 ? result.FirstOrDefault(x => Math.Abs(x.personId - personId) < Constants.Epsilon) : result.FirstOrDefault(x => x.isMe);  
            }

            // The chosen person's work-day time is computed again, after GetAllPersonData already
            // did so.
            person?.SetWorkDayTime();

            return person;
        }
        /// <summary>
        /// The time from start to finish ("HH:mm"); zero when either is missing.
        /// </summary>
        public static TimeSpan CalculateCustomTime(string start, string finish)
        {
            TimeSpan startTime, finishTime;
            // Example: "08:30" to "17:00" gives 08:30:00; a finish before the start yields a
            // negative span.
            return TimeSpan.TryParse(start, out startTime) && TimeSpan.TryParse(finish, out finishTime) ? finishTime - startTime : TimeSpan.Zero;
        }

        public static async Task<List<PersonName>> GetUsers()
        {
            var result = await client.GetUserNames();


            return  result!=null && result.Success ? result.Data : null;
        }



    }
}
