using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Core.Logging
{
	/// <summary>
	/// Logging provider
	/// Keeps written messages in memory in the Logs list, with exception bookkeeping.
	/// </summary>
	public static class Logger
	{

		/// <summary>
		/// Grows for the life of the process. List&lt;T&gt; is not synchronised, so Write locks it
		/// for writers on several threads.
		/// </summary>
		private static List<string> _logs;  //are always upto date, even throughout app lifetime
		public static List<string> Logs
		{
			get
			{
				return _logs ?? (_logs = new List<string>());
			}
		}

		public static void Trace(string Message, [CallerMemberNameAttribute] string Area = null)
		{
			if (string.IsNullOrWhiteSpace(Message))
			{
				// A blank message records only the area.
				Write(" NULL TRACE -> " + Area);
				return;
			}

			// Area defaults to the caller's member name, so Trace("x") from Load reads "Load->x".
			if (Area != null)
				Message = Area + "->" + Message;
			//b/c batching it'll be time when sent not time when traced; so let's apply now
			Message = String.Format("{0:h:mm:ss.fff} {1}", DateTime.Now, Message); 
			Write(Message);

		}


		public static void TraceFmt(string Message, params object[] args)
		{
			// With no args the text is used verbatim, so braces are harmless. With args,
			// String.Format throws FormatException on placeholders that don't match.
			if (args != null && args.Length > 0)
				Message = String.Format(Message, args);

			// "h" is a 12-hour clock with no AM/PM, so 3 pm reads as "3:07:09.042 msg", the same
			// as 3 am.
			Message = String.Format("{0:h:mm:ss.fff} {1}", DateTime.Now, Message); 
			Write(Message);
		}

		/// <summary>
		/// Logs the exception.
		/// </summary>
		/// <param name="ex">Ex.</param>
		/// <param name="Area">Area.</param>
		public static void LogException(System.Exception ex, string Area = null)
		{


			// ex must not be null.
			var msg = ex.Message;

			LastException = msg;
			// This runs once per exception in the chain. An exception with one inner exception
			// raises ExceptionCount by 2 and leaves LastException holding the inner message.
			++ExceptionCount; //invalidates cache for what these return (Logs Collection, not actively written)

			if (Area != null)
				msg = Area + "->" + msg;
			Write("EXCEPTION: " + msg);
			Write("STACK TRACE: " + ex.StackTrace);
			var ie = ex.InnerException;
			// Inner exceptions are tagged "INNER EX" instead of the caller's area.
			if (ie != null)
				LogException(ie, "INNER EX");

		}

		public static string LastException { get; set; }

		public static int ExceptionCount { get; set; } //anytime logging, update this, to flag any caches that use it 

		public static void Write(string message, bool storeInLogs = true)
		{
			if (string.IsNullOrWhiteSpace(message))
			{
				// The placeholder is not blank, so this recursion always stops after one step.
				Write(" NULL WRITE -> ", storeInLogs);
				return;
			}
			// With storeInLogs false the message is not kept anywhere.
			if (storeInLogs)
				lock (Logs)
					Logs.Add(message);

		}

		public static void CR()
		{
		}


	}
}
