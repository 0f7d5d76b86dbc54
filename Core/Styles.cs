/*
 * Builds the app's shared Xamarin.Forms styles from platform-dependent font sizes and two colors
 * and exposes them as static fields. Static field initializers run before the static constructor,
 * so the colors and sizes are already set when SetUpStyles reads them. Several styles derive from
 * others through BasedOn, so a base setter shows up in each derived style unless that style sets
 * the same property. CreateStyle turns each property dictionary into a Style.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Core
{
    public static class Styles
    {
        #region Colours
        /// <summary>
        /// Color is a struct, so these values are copied into setters at build time; changing the
        /// fields later leaves existing styles unchanged unless SetUpStyles runs again.
        /// </summary>
        public static Color GreenColor = Color.FromHex("#5BBF95");
        public static Color BlueColor = Color.FromHex("#04B0DE");
        #endregion

        #region Font Sizes
        /// <summary>
        /// Device.OnPlatform takes iOS, Android and Windows Phone values in that order, so this is
        /// 27 on iOS, 30 on Android and 24 on Windows Phone.
        /// </summary>
        public static double VeryLargeFontSize = Device.OnPlatform(27, 30, 24);
        public static double LargeFontSize = Device.OnPlatform(20, 20, 17);
        public static double MediumFontSize = Device.OnPlatform(14, 18, 11);
        public static double SmallFontSize = Device.OnPlatform(11, 15, 8);
        #endregion

        #region Platform specifics

        /// <summary>
        /// Computed once with the same iOS, Android, Windows Phone argument order; on Windows Phone
        /// both flags are false.
        /// </summary>
        public static bool IsAndroid = Device.OnPlatform(false, true, false);
        public static bool IsIOS = Device.OnPlatform(true, false, false);

        #endregion

        /// <summary>
        /// Runs SetUpStyles before the first access to any static member, after the field
        /// initializers above.
        /// </summary>
        static Styles()
        {
            SetUpStyles();
        }

        #region Grids
        /// <summary>
        /// Assigned by SetUpStyles; each call replaces them with new Style instances, and views
        /// already holding the old ones keep them.
        /// </summary>
        public static Style BaseGrid;
        public static Style BlueGrid;
        #endregion

        #region Stacks
        public static Style BaseStack;
        public static Style BaseCenteredStack;
        public static Style BaseHorizontalStack;
        #endregion

        #region Labels
        public static Style TitleLabel;
        public static Style RightTitleLabel;
        public static Style BlueMonthHeaderLabel;
        public static Style TitleHeaderLabel;
        public static Style HoursHeaderLabel;
        public static Style SubtitleLabel;
        public static Style PlainHeaderText;
        public static Style RightPlainHeaderText;
        #endregion

        /// <summary>
        /// Every call rebuilds each style from scratch; base styles are created before the styles
        /// that name them in BasedOn.
        /// </summary>
        public static void SetUpStyles()
        {
            Logging.Logger.Trace("Setting up core styles", "SetUpStyles");

            #region Grid

            // Fills horizontally, centers vertically, removes row and column gaps and clips
            // children to the grid's bounds.
            Dictionary<BindableProperty, object> gridProperties = new Dictionary<BindableProperty, object>();

            gridProperties.Add(Grid.HorizontalOptionsProperty, LayoutOptions.Fill);
            gridProperties.Add(Grid.VerticalOptionsProperty, LayoutOptions.Center);
            gridProperties.Add(Grid.ColumnSpacingProperty, 0d);
            gridProperties.Add(Grid.RowSpacingProperty, 0d);
            gridProperties.Add(Grid.IsClippedToBoundsProperty, true);

            BaseGrid = CreateStyle<Grid>(gridProperties);

            gridProperties = new Dictionary<BindableProperty, object>();

            gridProperties.Add(Grid.BackgroundColorProperty, BlueColor);
            // Inherits every BaseGrid setter and adds only the blue background.
            BlueGrid = CreateStyle<Grid>(gridProperties, BaseGrid);

            #endregion

            #region Stack

            Dictionary<BindableProperty, object> stackProperties = new Dictionary<BindableProperty, object>();

            stackProperties.Add(StackLayout.HorizontalOptionsProperty, LayoutOptions.Start);
            stackProperties.Add(StackLayout.VerticalOptionsProperty, LayoutOptions.Center);
            stackProperties.Add(StackLayout.OrientationProperty, StackOrientation.Vertical);
            stackProperties.Add(StackLayout.SpacingProperty, 0d);

            BaseStack = CreateStyle<StackLayout>(stackProperties);

            stackProperties = new Dictionary<BindableProperty, object>();

            stackProperties.Add(StackLayout.HorizontalOptionsProperty, LayoutOptions.Center);
            stackProperties.Add(StackLayout.VerticalOptionsProperty, LayoutOptions.Center);
            stackProperties.Add(StackLayout.OrientationProperty, StackOrientation.Horizontal);
            // Not based on BaseStack, so it keeps the default spacing instead of zero.
            BaseCenteredStack = CreateStyle<StackLayout>(stackProperties);

            stackProperties = new Dictionary<BindableProperty, object>();

            stackProperties.Add(StackLayout.OrientationProperty, StackOrientation.Horizontal);
            stackProperties.Add(StackLayout.SpacingProperty, 2d);
            // Based on BaseStack: keeps its start/center alignment but turns horizontal with 2
            // units between children.
            BaseHorizontalStack = CreateStyle<StackLayout>(stackProperties, BaseStack);

            #endregion

            #region Labels

            Dictionary<BindableProperty, object> labelProperties = new Dictionary<BindableProperty, object>();

            labelProperties.Add(Label.HorizontalOptionsProperty, LayoutOptions.Start);
            labelProperties.Add(Label.VerticalOptionsProperty, LayoutOptions.Center);
            labelProperties.Add(Label.TextColorProperty, GreenColor);
            labelProperties.Add(Label.FontSizeProperty, MediumFontSize);
            TitleLabel = CreateStyle<Label>(labelProperties);

            labelProperties = new Dictionary<BindableProperty, object>();

            labelProperties.Add(Label.TextColorProperty, Color.White);
            labelProperties.Add(Label.FontSizeProperty, LargeFontSize);
            // Standalone white large text with no alignment setters.
            TitleHeaderLabel = CreateStyle<Label>(labelProperties);

            labelProperties = new Dictionary<BindableProperty, object>();

            labelProperties.Add(Label.FontSizeProperty, VeryLargeFontSize);
            // Inherits white from TitleHeaderLabel and swaps its large size for the very large
            // one.
            HoursHeaderLabel = CreateStyle<Label>(labelProperties, TitleHeaderLabel);

            labelProperties = new Dictionary<BindableProperty, object>();

            labelProperties.Add(Label.HorizontalOptionsProperty, LayoutOptions.End);
            // TitleLabel's green medium text aligned to the end instead of the start.
            RightTitleLabel = CreateStyle<Label>(labelProperties, TitleLabel);

            labelProperties = new Dictionary<BindableProperty, object>();

            labelProperties.Add(Label.TextColorProperty, GreenColor);
            labelProperties.Add(Label.FontSizeProperty, SmallFontSize);
            SubtitleLabel = CreateStyle<Label>(labelProperties);

            labelProperties = new Dictionary<BindableProperty, object>();

            labelProperties.Add(Label.VerticalOptionsProperty, LayoutOptions.End);
            labelProperties.Add(Label.TextColorProperty, Color.White);
            labelProperties.Add(Label.FontSizeProperty, SmallFontSize);
            // Bottom-aligned white small text.
            PlainHeaderText = CreateStyle<Label>(labelProperties);

            labelProperties = new Dictionary<BindableProperty, object>();

            labelProperties.Add(Label.VerticalOptionsProperty, LayoutOptions.Center);
            labelProperties.Add(Label.HorizontalOptionsProperty, LayoutOptions.End);

            // Keeps PlainHeaderText's white small text but centers vertically and aligns to the
            // end horizontally.
            RightPlainHeaderText = CreateStyle<Label>(labelProperties, PlainHeaderText);

            labelProperties = new Dictionary<BindableProperty, object>();

            labelProperties.Add(Label.HorizontalOptionsProperty, LayoutOptions.Start);
            labelProperties.Add(Label.VerticalOptionsProperty, LayoutOptions.Center);
            labelProperties.Add(Label.TextColorProperty, BlueColor);
            labelProperties.Add(Label.FontSizeProperty, LargeFontSize);
            BlueMonthHeaderLabel = CreateStyle<Label>(labelProperties);

            #endregion

        }

        /// <summary>
        /// Creates a Style targeting T, links the optional base style, then adds one setter per
        /// dictionary entry; dictionary keys are unique, so each property gets at most one setter.
        /// </summary>
        public static Style CreateStyle<T>(Dictionary<BindableProperty, object> properties, Style basedOn = null)
        {
            Style style = new Style(typeof(T));
            if (basedOn != null)
            {
                style.BasedOn = basedOn;
            }
            foreach (var property in properties)
            {
                style.Setters.Add(property.Key, property.Value);
            }
            return style;
        }
    }
}
