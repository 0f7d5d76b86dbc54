/*
 * Switch cell adding a bindable TextColor, black by default and bound one-way; nothing here
 * applies the color itself.
 */
namespace Core.Views {
    using Xamarin.Forms;

    public class ExtendedSwitchCell : SwitchCell {
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create<ExtendedSwitchCell, Color>(p => p.TextColor, Color.Black, BindingMode.OneWay, null);

        public Color TextColor { get { return (Color)GetValue(TextColorProperty); } set { SetValue(TextColorProperty, value); } }
    }
}
