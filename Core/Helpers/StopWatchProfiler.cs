using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Helpers
{
	/// <summary>
	/// Keeps a list of laps for each name. Entries are never removed.
	/// </summary>
	public static class StopWatchProfiler
	{
		private static Dictionary<string, List<Stopwatch>> stopWatches = new Dictionary<string, List<Stopwatch>>();
		public static void Start(string name)
		{
			if (!stopWatches.ContainsKey(name))
			{
				stopWatches.Add(name, new List<Stopwatch>());
			}
			List<Stopwatch> sws;
			stopWatches.TryGetValue(name, out sws);

			if (sws != null)
			{
				// Starting again stops the running lap, so only the newest watch for a name runs.
				if (sws.Count > 0 && sws[sws.Count - 1].IsRunning)
				{
					sws[sws.Count - 1].Stop();
				}
				sws.Add(Stopwatch.StartNew());
			}
		}
		/// <summary>
		/// first elmenet of returned pait is a last Timepsn, Average is second element 
		/// </summary>
		/// <param name="name">Name of profiler</param>
		/// <returns></returns>
		public static KeyValuePair<TimeSpan, TimeSpan> Stop(string name)
		{
			if (!stopWatches.ContainsKey(name))
			{
				return new KeyValuePair<TimeSpan, TimeSpan>(new TimeSpan(-1), new TimeSpan(-1));
			}
			List<Stopwatch> sws;
			stopWatches.TryGetValue(name, out sws);

			// An unknown name, or a name with a single lap, yields -1 ticks for both values.
			if (sws != null && sws.Count > 1)//need at least two stopwatches because the last one is still running
			{
				var lastLap = sws[sws.Count - 1];
				lastLap.Stop();
				var last = lastLap.Elapsed;
				var summary = new TimeSpan(0);
				foreach (var sw in sws)
				{
					summary += sw.Elapsed;
				}
				// The average covers every lap, including the one just stopped. Laps of 10, 20 and
				// 30 ms give last 30 ms and average 20 ms.
				var average = new TimeSpan(summary.Ticks / sws.Count);
				return new KeyValuePair<TimeSpan, TimeSpan>(last, average);
			}

			return new KeyValuePair<TimeSpan, TimeSpan>(new TimeSpan(-1), new TimeSpan(-1));
		}
	}
}
