/*
 * An event entry whose eventTime formats dateEvent as a short time, or is empty when dateEvent is
 * blank or unparsable.
 */
using System;
using Newtonsoft.Json;
using Core.Helpers;

namespace Core.Models
{
	public class DayEvent
	{
		public DayEvent ()
		{
		}

		public string dateEvent{ get; set;}
		public string actionName { get; set;}
		public string eventTime {
			get{
				DateTime result;
				return !string.IsNullOrWhiteSpace(dateEvent) && DateTime.TryParse(dateEvent, out result) ? DateTimeHelper.GetShortTimeFormat(result) : string.Empty;
			}
		}
	}
}
