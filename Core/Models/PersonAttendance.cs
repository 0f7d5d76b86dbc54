/*
 * Attendance row for one person whose two times are stored as DateTime values and exposed as text
 * properties.
 */
using System;

namespace Core.Models
{
    public class PersonAttendance : INameable
    {
        public int userId{ get; set; }
        public string name
        {
            get { return Name; }
            set { Name = value; }
        }
        public string firstEventTime
        {
            // An unset value equals new DateTime(0), the DateTime default, and reads back empty;
            // any other value shows as HH:mm.
            get { return dtFirstEventTime.Equals(new DateTime(0)) ? string.Empty: dtFirstEventTime.GetShortTimeFormat(); }
            set { dtFirstEventTime = value.ParseDate(); }
        }
        public string startTime
        {
            get { return dtStartTime.Equals(new DateTime(0)) ? string.Empty : dtStartTime.GetShortTimeFormat(); }
            set { dtStartTime = value.ParseDate(); }
        }

        public DateTime dtStartTime { get; set; }
        public DateTime dtFirstEventTime { get; set; }
    }
}
