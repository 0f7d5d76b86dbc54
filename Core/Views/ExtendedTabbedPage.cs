/*
 * Tabbed page adding a bindable SelectedBackgroundColor, Transparent by default and bound one-way;
 * the class only stores the value and never applies it.
 */
namespace Core.Views {
    using Xamarin.Forms;

    public class ExtendedTabbedPage : TabbedPage {
        public static readonly BindableProperty SelectedBackgroundColorProperty = BindableProperty.Create<ExtendedTabbedPage, Color>(p => p.SelectedBackgroundColor, Color.Transparent, BindingMode.OneWay, null);

        public Color SelectedBackgroundColor { get { return (Color)GetValue(SelectedBackgroundColorProperty); } set { SetValue(SelectedBackgroundColorProperty, value); } }
    }
}
