/*
 * Extends the standard Xamarin.Forms button with bindable settings for a link-style flag, a top
 * and bottom gradient background, image tint colors for enabled and disabled states, a requested
 * image size, and the image's placement relative to the text. Each setting is a static
 * BindableProperty paired with a CLR property whose getter and setter go through GetValue and
 * SetValue, so the value can come from XAML, styles or data bindings. Nothing in the class acts on
 * these values; it only holds them for code that reads them.
 */
namespace Core.Views {
    using Xamarin.Forms;

    using XLabs.Enums;

    public class ExtendedButton : Button {
        /// <summary>
        /// Both flags default to false and bind one-way, from the binding source to the button.
        /// </summary>
        public static readonly BindableProperty IsLinkButtonProperty = BindableProperty.Create(nameof(IsLinkButton), typeof(bool), typeof(ExtendedButton), false, BindingMode.OneWay, null);
        public static readonly BindableProperty IsGradientBackgroundProperty = BindableProperty.Create(nameof(IsGradientBackground), typeof(bool), typeof(ExtendedButton), false, BindingMode.OneWay, null);

        /// <summary>
        /// Both gradient stops default to Color.Transparent, so a gradient needs both colors set
        /// before either stop is visible.
        /// </summary>
        public static readonly BindableProperty TopGradientColorProperty = BindableProperty.Create(nameof(TopGradientColor), typeof(Color), typeof(ExtendedView), Color.Transparent, BindingMode.OneWay, null);

        public static readonly BindableProperty BottomGradientColorProperty = BindableProperty.Create(nameof(BottomGradientColor), typeof(Color), typeof(ExtendedView), Color.Transparent, BindingMode.OneWay, null);

        /// <summary>
        /// The tint defaults are also Transparent, and the disabled tint is stored separately, so
        /// changing one never alters the other.
        /// </summary>
        public static readonly BindableProperty ImageTintColorProperty = BindableProperty.Create(nameof(ImageTintColor), typeof(Color), typeof(ExtendedView), Color.Transparent, BindingMode.OneWay, null);

        public static readonly BindableProperty DisabledImageTintColorProperty = BindableProperty.Create(nameof(DisabledImageTintColor), typeof(Color), typeof(ExtendedView), Color.Transparent, BindingMode.OneWay, null);

        /// <summary>
        /// Uses the generic expression-based Create overload, which takes the property name from
        /// the lambda and ExtendedButton as the owner; width and height both default to 0.
        /// </summary>
        public static readonly BindableProperty ImageWidthRequestProperty = BindableProperty.Create<ExtendedButton, int>(p => p.ImageWidthRequest, 0, BindingMode.OneWay, null);

        public static readonly BindableProperty ImageHeightRequestProperty = BindableProperty.Create<ExtendedButton, int>(p => p.ImageHeightRequest, 0, BindingMode.OneWay, null);

        /// <summary>
        /// Defaults to ImageOrientation.ImageToLeft.
        /// </summary>
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create<ExtendedButton, ImageOrientation>(p => p.Orientation, ImageOrientation.ImageToLeft, BindingMode.OneWay, null);

        public bool IsLinkButton {
            // The cast is needed because GetValue returns object; SetValue raises change
            // notifications, so bindings see each update.
            get { return (bool)this.GetValue(IsLinkButtonProperty); }
            set { this.SetValue(IsLinkButtonProperty, value); }
        }

        public bool IsGradientBackground {
            get { return (bool)this.GetValue(IsGradientBackgroundProperty); }
            set { this.SetValue(IsGradientBackgroundProperty, value); }
        }

        public Color TopGradientColor { get { return (Color)GetValue(TopGradientColorProperty); } set { SetValue(TopGradientColorProperty, value); } }

        public Color BottomGradientColor { get { return (Color)GetValue(BottomGradientColorProperty); } set { SetValue(BottomGradientColorProperty, value); } }

        public Color ImageTintColor { get { return (Color)GetValue(ImageTintColorProperty); } set { SetValue(ImageTintColorProperty, value); } }

        public Color DisabledImageTintColor { get { return (Color)GetValue(DisabledImageTintColorProperty); } set { SetValue(DisabledImageTintColorProperty, value); } }

        public int ImageWidthRequest {
            get { return (int)this.GetValue(ImageWidthRequestProperty); }
            set { this.SetValue(ImageWidthRequestProperty, value); }
        }

        public int ImageHeightRequest {
            get { return (int)this.GetValue(ImageHeightRequestProperty); }
            set { this.SetValue(ImageHeightRequestProperty, value); }
        }

        public ImageOrientation Orientation {
            get { return (ImageOrientation)this.GetValue(OrientationProperty); }
            set { this.SetValue(OrientationProperty, value); }
        }
    }
}
