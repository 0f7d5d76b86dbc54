/*
 * Holds display metrics set through SetDisplaySize, storing the smaller dimension as DPWidth and
 * the larger as DPHeight whatever the orientation; Scale starts at 1.
 */
using System;

namespace Core.Helpers
{
	public static class UIHelper
	{
		public static double Scale {
			get;
			private set;
		} = 1;

		public static double DPHeight {
			get;
			private set;
		}

		public static double DPWidth {
			get;
			private set;
		}

		public static void SetDisplaySize (double width, double height, double scale)
		{
			Scale = scale;


			DPWidth = Math.Min(width, height);
			DPHeight = Math.Max( width, height);
		}
	}
}
