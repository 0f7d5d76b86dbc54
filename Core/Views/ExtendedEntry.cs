/*
 * Adds three bindable properties to Entry: placeholder text colour, a border flag and a spellcheck
 * switch.
 */
using Xamarin.Forms;

namespace Core.Views
{
	public class ExtendedEntry : Entry
	{
		public static readonly BindableProperty PlaceholderTextColorProperty = BindableProperty.Create("PlaceholderTextColor", typeof(Color), typeof(ExtendedEntry), Color.Default);
		/// <summary>
		/// Borders are on unless turned off, since the default is true.
		/// </summary>
		public static readonly BindableProperty HasBorderProperty = BindableProperty.Create("HasBorder", typeof(bool), typeof(ExtendedEntry), true);
		public static readonly BindableProperty DisableSpellcheckProperty = BindableProperty.Create("DisableSpellcheck", typeof(bool), typeof(ExtendedEntry), false);
	}
}
