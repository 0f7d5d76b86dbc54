/*
 * Content view that renders a SwitcherInfo: storing Data copies its title, colors, images,
 * commands and enabled flag onto the XAML-defined buttons and grid. The property-changing callback
 * routes bound values through the same setter, so bindings update the controls too.
 */
using Core.Models;
using Xamarin.Forms;

namespace Core.Views
{
    public partial class Switcher : ContentView
    {
        public static BindableProperty DataProperty = BindableProperty.Create<Switcher, SwitcherInfo>(ctrl => ctrl.Data, null, propertyChanging: (bindable, oldValue, newValue) =>
         {
             Switcher ctrl = (Switcher)bindable;
             ctrl.Data = newValue;
         });

        public SwitcherInfo Data
        {
            get { return (SwitcherInfo)GetValue(DataProperty); }
            set 
            { 
                // The value must be non-null, because its members are read right after it is
                // stored, and the named controls exist only after InitializeComponent has run.
                SetValue(DataProperty, value);
                TitleButton.Text = value.Title;
                TitleButton.TextColor = value.Color;
                LeftButton.Image = value.LeftButtonImage;
                RightButton.Image = value.RightButtonImage;
                TitleButton.Command = value.TitleClicked;
                LeftButton.Command = value.LeftButtonClicked;
                RightButton.Command = value.RightButtonClicked;
                RightButton.IsEnabled = value.RightButtonIsEnabled;  
                // Same tint whether the button is enabled or disabled.
                RightButton.ImageTintColor = value.Color;
                RightButton.DisabledImageTintColor = value.Color;
                SwitcherGrid.BackgroundColor = value.BackgroundColor;               
            }
        }

        public Switcher()
        {
            InitializeComponent();
        }
    }
}
