using System;
using System.Reflection;
using System.Resources;
using System.Globalization;
using Xamarin.Forms;

namespace Core
{
	/// <summary>
	/// Event Info for push registration events
	/// </summary>
	public class PushRegisteredEventArgs : EventArgs
	{
		public PushRegisteredEventArgs()
		{

		}

		/// <summary>
		/// Gets or sets the device token.
		/// </summary>
		/// <value>The device token.</value>
		public string DeviceToken { get; set; }
	}


	/// <summary>
	/// Resource string lookup using the culture of the device
	/// </summary>
	public class Localize
	{
		/// <summary>
		/// The current culture info of the device running the app
		/// </summary>
		private static readonly CultureInfo ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();

		/// <summary>
		/// Gets a string from the embedded resources named by resourceId based on a key.
		/// </summary>
		/// <param name="resourceId">Resource base name.</param>
		/// <param name="key">Key.</param>
		public static string GetString(string resourceId, string key)
		{

			// Resources are looked up in the assembly that contains Localize, so resourceId must
			// be the base name of a resource embedded there. A new ResourceManager is built on
			// every call.
			ResourceManager resmgr = new ResourceManager(resourceId, typeof(Localize).GetTypeInfo().Assembly);

			// The culture is captured once, when the class is first touched, so a later device
			// culture change is not seen. ILocalize must already be registered by then. A missing
			// key yields null.
			return resmgr.GetString(key, ci);
		}
	}
}
