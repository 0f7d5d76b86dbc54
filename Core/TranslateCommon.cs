/*
 * Looks up text in the Core.Resx.CommonStrings resources in two ways: a XAML markup extension that
 * translates its Text property, and a static GetString for code callers. Both fall back to
 * returning the key itself when no entry exists, so missing translations still show something.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Core.Logging;

namespace Core
{
    /// <summary>
    /// Used for specific Common translations. This is Specific overrides.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateCommonExtension : IMarkupExtension
    {
        readonly CultureInfo ci;

        public const string ResourceId = "Core.Resx.CommonStrings";

        public TranslateCommonExtension ()
        {
            // The culture is captured once per extension instance, so a later culture change is
            // not seen by existing instances.
            ci = DependencyService.Get<ILocalize> ().GetCurrentCultureInfo ();
        }

        public string Text { get; set; }

        public object ProvideValue (IServiceProvider serviceProvider)
        {
            if (Text == null)
            {
                // A missing Text yields an empty string rather than a lookup.
                return string.Empty;
            }

            ResourceManager resmgr = new ResourceManager (ResourceId, typeof (TranslateCommonExtension).GetTypeInfo ().Assembly);

            var translation = resmgr.GetString (Text, ci);
            if (translation == null)
            {
                translation = Text; // returns the key, which GETS DISPLAYED TO THE USER
            }

            return translation;
        }
    }

    public class TranslateCommon : ITranslate
    {
        /// <summary>
        /// Set once in the static constructor; stays null when no ILocalize is registered, and
        /// ResourceManager then falls back to the current UI culture.
        /// </summary>
        private static readonly CultureInfo ci;

        static TranslateCommon ()
        {
            var loc = DependencyService.Get<ILocalize> ();
            if( loc != null )
            {
                ci = loc.GetCurrentCultureInfo();
            }
            else
            {
                Logger.Trace ("Cannot find DependencyService.Get<ILocalize> ()");
            }
        }

        #region ITranslate implementation

        public string GetLocalizedString(string key)
        {
            return GetString (key);
        }

        #endregion

        public static string GetString( string key )
        {
            // Null, empty or blank keys are returned as given without touching the resources.
            if( string.IsNullOrWhiteSpace( key ) )
                return key;

            // A new ResourceManager is built on every call, using the same resource name and
            // assembly as the markup extension.
            ResourceManager resmgr = new ResourceManager (TranslateCommonExtension.ResourceId, typeof (TranslateCommonExtension).GetTypeInfo ().Assembly);

            var translation = resmgr.GetString (key, ci);

            return translation ?? key;
        }
    }
}
