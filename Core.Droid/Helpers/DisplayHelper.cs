using Android.Content.Res;

namespace Core.Droid.Helpers
{
	public static class DisplayHelper
	{
		/// <summary>
		/// Pixels per density-independent pixel; 1 until Initialize is called.
		/// </summary>
		public static float Density { get; private set; } = 1;

		public static void Initialize (Resources resources)
		{
			Density = resources.DisplayMetrics.Density;
		}
	}
}
