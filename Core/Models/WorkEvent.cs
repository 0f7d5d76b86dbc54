/*
 * Lists the day states the tracker reports and adds extension checks for holiday-or-weekend, delay
 * and on-time days, plus a Russian display label for each state.
 */
namespace Core.Models
{
	/// <summary>
	/// What the tracker says of a day; None is a working day with nothing recorded.
	/// </summary>
	public enum WorkEvent
	{
		None,
		Correct,
		Delay,
		Holiday,
		Weekend,
		WorkingTime,
		Pass
	}

	public static class WorkEventExtensions
	{
		/// <summary>
		/// Holiday and Weekend both count here; WorkingTime and Pass do not.
		/// </summary>
		public static bool IsHolidayOrWeekend(this WorkEvent workEvent)
		{
			return workEvent == WorkEvent.Holiday || workEvent == WorkEvent.Weekend;
		}

		public static bool IsDelay(this WorkEvent workEvent)
		{
			return workEvent == WorkEvent.Delay;
		}

		public static bool IsCorrect(this WorkEvent workEvent)
		{
			return workEvent == WorkEvent.Correct;
		}

		public static string TextRepresentation(this WorkEvent workEvent)
		{
			switch (workEvent)
			{
				case WorkEvent.Correct:
					return "Вовремя";
				case WorkEvent.Delay:
					return "Опоздание";
				case WorkEvent.Holiday:
					return "Праздник";
				case WorkEvent.Weekend:
					return "Выходной";
				case WorkEvent.WorkingTime:
					return "На работе";
				case WorkEvent.Pass:
					return "Пропуск";
				// None, and any value outside the named members, maps to an empty label.
				default:
					return string.Empty;
			}
		}
	}
}
