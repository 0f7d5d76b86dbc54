/*
 * Extends the Xamarin.Forms Picker so its entries can be bound from any IEnumerable and the choice
 * read back as an object. Each entry is the ToString text of an item. SelectedItem and
 * SelectedIndex are kept in step in both directions: a pick sets SelectedItem to the entry string,
 * and setting SelectedItem selects the entry with matching text. Font, colour, alignment, border
 * and placeholder settings are declared as bindable properties with plain wrappers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Core.Views
{
	public class BindablePicker : Picker
	{
		public static readonly BindableProperty XAlignProperty = BindableProperty.Create("XAlign", typeof(TextAlignment), typeof(ExtendedEntry), TextAlignment.Start, BindingMode.OneWay);
		/// <summary>
		/// OneWay, and every new value runs OnItemsSourceChanged to rebuild the entries.
		/// </summary>
		public static BindableProperty ItemsSourceProperty = BindableProperty.Create<BindablePicker, IEnumerable>(o => o.ItemsSource, null, BindingMode.OneWay, null, OnItemsSourceChanged);
		/// <summary>
		/// Setting this runs OnSelectedItemChanged, which moves SelectedIndex to the entry whose
		/// text matches.
		/// </summary>
		public static BindableProperty SelectedItemProperty = BindableProperty.Create<BindablePicker, object>(o => o.SelectedItem, null, BindingMode.OneWay, null, OnSelectedItemChanged);
		public static readonly BindableProperty FontProperty = BindableProperty.Create("Font", typeof(Font), typeof(ExtendedEntry), default(Font), BindingMode.OneWay);
		public static readonly BindableProperty HasBorderProperty = BindableProperty.Create("HasBorder", typeof(bool), typeof(ExtendedEntry), false, BindingMode.OneWay);
		public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(ExtendedEntry), Color.Default, BindingMode.OneWay);
		public static readonly BindableProperty PlaceholderTextColorProperty = BindableProperty.Create("PlaceholderTextColor", typeof(Color), typeof(ExtendedEntry), Color.Default, BindingMode.OneWay);
		/// <summary>
		/// A plain CLR property rather than a bindable one, so it can be set but cannot be the
		/// target of a binding.
		/// </summary>
		public bool HasDecorator { get; set; }

		public IEnumerable ItemsSource {
			get { return (IEnumerable)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}

		public BindablePicker ()
		{
			// Hooks index changes so that SelectedItem follows SelectedIndex.
			SelectedIndexChanged += OnSelectedIndexChanged;
		}

		/// <summary>
		/// Every change clears and rebuilds all entries, and a null source leaves the picker empty.
		/// Items with the same ToString text appear twice. A SelectedItem set before the entries
		/// existed is shown once they do.
		/// </summary>
		static void OnItemsSourceChanged(BindableObject bindable, IEnumerable oldvalue, IEnumerable newvalue)
		{
			var picker = bindable as BindablePicker;
			picker.Items.Clear();

			if (newvalue == null) return;

			foreach (var item in newvalue)
				picker.Items.Add(item.ToString());
			// Re-runs the lookup against the new entries. For example, if SelectedItem was "B"
			// while the entries were empty, IndexOf gave -1; with a source of A and B it now gives
			// 1.
			OnSelectedItemChanged(picker, null, picker.SelectedItem);
		}

		void OnSelectedIndexChanged(object sender, EventArgs eventArgs)
		{
			// An index of -1, which Picker uses for no selection, or one past the last entry
			// clears SelectedItem. Otherwise SelectedItem becomes the entry string and not the
			// source object, so a source of ints 1, 2, 3 with index 1 yields the string "2".
			if (SelectedIndex < 0 || SelectedIndex > Items.Count - 1)
				SelectedItem = null;
			else
				SelectedItem = Items[SelectedIndex];
		}

		static void OnSelectedItemChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			var picker = bindable as BindablePicker;
			// A null value leaves SelectedIndex unchanged. Text with no matching entry sets it to
			// -1. When several entries share the same text, IndexOf resolves to the first of them.
			if (newvalue != null)
				picker.SelectedIndex = picker.Items.IndexOf(newvalue.ToString());
		}

		public object SelectedItem {
			get { return GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}

		/// <summary>
		/// XAlign and the properties below only wrap GetValue and SetValue on their bindable
		/// properties.
		/// </summary>
		public TextAlignment XAlign
		{
			get
			{
				return (TextAlignment)GetValue(XAlignProperty);
			}
			set
			{
				SetValue(XAlignProperty, value);
			}
		}
		public Font Font
		{
			get
			{
				return (Font)GetValue(FontProperty);
			}
			set
			{
				SetValue(FontProperty, value);
			}
		}
		public bool HasBorder
		{
			get
			{
				return (bool)GetValue(HasBorderProperty);
			}
			set
			{
				SetValue(HasBorderProperty, value);
			}
		}
		public Color PlaceholderTextColor
		{
			get
			{
				return (Color)GetValue(PlaceholderTextColorProperty);
			}
			set
			{
				SetValue(PlaceholderTextColorProperty, value);
			}
		}
		public Color TextColor
		{
			get
			{
				return (Color)GetValue(TextColorProperty);
			}
			set
			{
				SetValue(TextColorProperty, value);
			}
		}
	}
}
