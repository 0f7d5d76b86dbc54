/*
 * Plain data holders for a work-hours graph: a list of per-day entries, each holding a day number,
 * hours and a work-day flag.
 */
using System.Collections.Generic;

namespace TrackerMobile
{
    public class WorkHoursGraphData
    {
        public WorkHoursGraphData()
        {
        }
        public  List<WorkHoursData> WorkDays { get; set; }
    }
    public class WorkHoursData
    {
        public WorkHoursData()
        {
        }

        public int WorkDay { get; set; }
        public double Hours { get; set; }
        public bool isWorkDay { get; set; }
    }
}
