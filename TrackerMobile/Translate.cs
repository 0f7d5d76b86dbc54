/*
 * Looks up localized strings in the embedded string resources, from code through GetString and
 * from XAML through the markup extension. The code path gets the device culture once in a static
 * constructor, while each extension instance gets it when it is constructed. Both paths return the
 * key itself when no translation exists.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;
using Core;
using Core.Logging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TrackerMobile
{
	public class Translate : ITranslate
	{
		/// <summary>
		/// Stays null if no localization service is registered, and the resource manager then uses
		/// the current UI culture.
		/// </summary>
		static readonly CultureInfo ci;

		static Translate()
		{
			var service = DependencyService.Get<ILocalize>();

			if (service == null)
			{
				Logger.Trace("Cannot find DependencyService.Get<ILocalize> ()");
			}
			else
			{
				ci = service.GetCurrentCultureInfo();
			}
		}

		public string GetLocalizedString(string key)
		{
			return GetString(key);
		}

		public static string GetString(string key)
		{
			if (string.IsNullOrWhiteSpace(key))
			{
				// Null or blank keys come back as they are, with no resource lookup.
				return key;
			}

			var resmgr = new ResourceManager(TranslateExtension.ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);
			var localizedString = resmgr.GetString(key, ci);
			return localizedString ?? key;
		}
	}

	/// <summary>
	/// Translate extension used in XAML code
	/// </summary>
	[ContentProperty("Text")]
	public class TranslateExtension : IMarkupExtension
	{
		public const string ResourceId = "TrackerMobile.Resx.Strings";

		readonly CultureInfo ci;

		public TranslateExtension()
		{
			ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
		}

		public string Text { get; set; }

		public object ProvideValue(System.IServiceProvider serviceProvider)
		{
			if (Text == null)
			{
				return string.Empty;
			}

			var resmgr = new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);
			string translation = resmgr.GetString(Text, ci);

			if (translation == null)
			{
				translation = Text; // return key as a default
			}

			return translation;
		}
	}
}
