/*
 * Builds one shared set of Xamarin.Forms styles, colours, font names and sizes that pages apply to
 * their controls. The first access to any member of Styles runs the field initializers, which
 * resolve platform values through Device.OnPlatform, and then the static constructor, which runs
 * SetUpStyles and SetUpLoginStyles. Each of those passes property-to-value dictionaries to
 * CreateStyle<T>, which wraps them in a Style that targets T and can be based on another style.
 * Derived styles read their base from a field, so the base must be assigned earlier in the same
 * call sequence. Colour fields are copied into setters when a style is built, so changing a colour
 * later does not alter styles that already exist.
 */
using System.Collections.Generic;
using Core.Helpers;
using Core.Logging;
using Core.Views;
using Xamarin.Forms;

namespace TrackerMobile
{
    /// <summary>
    /// Common page styles
    /// </summary>
    public static class Styles
    {
	    /// <summary>
	    /// Device.OnPlatform takes its arguments in iOS, Android, Windows Phone order, which holds
	    /// for every OnPlatform call in this class.
	    /// </summary>
	    public static bool IsAndroid = Device.OnPlatform(false, true, false);
	    /// <summary>
	    /// On Windows Phone both IsAndroid and IsIOS are false.
	    /// </summary>
	    public static bool IsIOS = Device.OnPlatform(true, false, false);
	    /// <summary>
	    /// Within this class, FontRegular feeds InputFont and FontBold becomes the font family of
	    /// LargeScoreText.
	    /// </summary>
	    public static string FontRegular = "OpenSans";
	    public static string FontSemiBold = "OpenSans-Semibold";
	    public static string FontBold = "OpenSans-Bold";

	    /// <summary>
	    /// These are shared Style instances, read straight from the fields, so the same object is
	    /// applied on every page that uses it.
	    /// </summary>
	    public static Style BlueBackgroundGrid;
	    public static Style BaseList;
	    public static Style BaseExtendedList;
	    public static Style BaseGrid;
	    public static Style BaseStack;
	    public static Style BaseHorizontalStack;
	    public static Style LightBackgroundGrid;
	    public static Style WhiteBackgroundGrid;
	    public static Style InputBackground;
	    public static Style PromptText;
	    public static Style PromptInput;
	    public static Style GreenButton;
	    public static Style ErrorText;
	    public static Style BlueBackgroundStackLayout;
	    public static Style WhitePromptText;
	    public static Style LogoImage;
	    public static Style LargeScoreText;
	    public static Style LargeNumberScoreText;
	    public static Style SmallScoreText;
	    public static Style TitleLabel;
	    public static Style RightTitleLabel;
	    public static Style BlueMonthHeaderLabel;
	    public static Style MenuItemText;
	    public static Style TitleHeaderLabel;
	    public static Style HoursHeaderLabel;
	    public static Style SearchBarStyle;

	    /// <summary>
	    /// This holds default(Size), with zero width and height, until something sets it, and
	    /// nothing in this class reads it.
	    /// </summary>
	    public static Size ScreenSize { get; set; }

		/// <summary>
		/// WhiteBackgroundGrid reads this value, and only when its style is built.
		/// </summary>
		public static Color BackgroundColor = Color.White;
		public static Color TextColor = Color.Black;
		/// <summary>
		/// iOS 11, Android 14, Windows Phone 10.
		/// </summary>
		public static double SmallFontSize = Device.OnPlatform(11d, 14d, 10d);
		public static Color WindowBgColor = Color.FromHex("#EEEEEE");
		public static Color InputBackgroundColor = Color.White;
		/// <summary>
		/// This has the same hex value as GreenColor, but it is a separate field, so reassigning
		/// one leaves the other unchanged.
		/// </summary>
		public static Color BasicBackgroundColor = Color.FromHex("#5BBF95");
		public static Color DefaultTabSelectedColor = Color.FromHex("#00A7EE");
		public static Color TabSelectedColor = Color.FromHex("#00A7EE");
		public static Color BlueColor = Color.FromHex("#04B0DE");
		public static Color GreenColor = Color.FromHex("#5BBF95");
		public static Color DarkGrayColor = Color.FromHex("#595959");
		public static Color MediumGrayColor = Color.FromHex("#D2D2D2");
		public static Color LightGrayColor = Color.FromHex("#B2BEBE");
		public static Color LinkTextColor = Color.FromHex("#00A6F1");
		public static Color LightBackgroundColor = Color.FromHex("#F2F2F2");
		public static Color BlueMenuColor = Color.FromHex("#04B0DE");
		public static Color PrimaryColor = Color.FromHex("#149CE1");
		public static Color SecondaryColor = Color.FromHex("#313940");
		public static Color PrimaryTextColor = Color.FromHex("#FFFFFF");
		public static Color SecondaryTextColor = Color.FromHex("#FFFFFF");
		public static Color BackgroundTextColor = Color.FromHex("#FFFFFF");
		public static Color NavigationBarTextColor = Color.FromHex("#FFFFFF");
		/// <summary>
		/// Static initializers run in textual order, so these aliases copy colours declared above
		/// them. Color is a struct, so reassigning LightGrayColor later does not change
		/// WeekendColor.
		/// </summary>
		public static Color WeekendColor = LightGrayColor;
		public static Color NotWorkingColor = MediumGrayColor;
		public static Color CorrectColor = GreenColor;
		public static Color WorkingColor = BlueColor;
		public static Color PassColor = PrimaryColor;
		public static string EmptyDayStr = "--";
		/// <summary>
		/// On Android this is 16 and SmallFontSize is 14, so WhitePromptText prints larger than
		/// PromptText.
		/// </summary>
		public static double MediumFontSize = Device.OnPlatform(13d, 16d, 10d);
		/// <summary>
		/// This size is the same on every platform. TitleHeaderLabel and MenuItemText use it.
		/// </summary>
		public static double LargeFontSize = 16;
		public static double TitleFontSize = 51;
		public static double NumberFontSize = 40;
		public static double SuperSmallFontSize = 10;
		/// <summary>
		/// Depends on UIHelper.Scale being set before Styles is first touched; a scale of 2 gives
		/// 0.5.
		/// </summary>
		public static double SinglePixel = 1 / UIHelper.Scale;
		/// <summary>
		/// These values match the GreenButton height request (30, 40, 30), but they are set
		/// separately, so both must change together.
		/// </summary>
		public static double InputFieldHeight = Device.OnPlatform(30, 40, 30);
		/// <summary>
		/// 14 on iOS and Android, 12 on Windows Phone.
		/// </summary>
		public static Font InputFont = Font.OfSize(FontRegular, Device.OnPlatform(14, 14, 12));

		/// <summary>
		/// Static field initializers run before this, so BlueColor, GreenColor and the font sizes
		/// already hold their values when the styles are built.
		/// </summary>
		static Styles()
		{
			// SetUpLoginStyles reads PromptText as the base of ErrorText, so SetUpStyles has to
			// run first or ErrorText gets a null base.
			SetUpStyles();
			SetUpLoginStyles();
		}

		/// <summary>
		/// Set up common styles
		/// </summary>
        public static void SetUpStyles()
        {
            // Styles are rebuilt from the current field values each time this runs, and new
            // instances replace the old ones in the fields.
            Logger.Trace("Setting up styles", nameof(SetUpStyles));

			//Basic controls
	        BaseList = CreateStyle<ListView>(new Dictionary<BindableProperty, object>
	        {
		        { ListView.RowHeightProperty, 50 }
	        });

	        // Styles target exactly one type, so BaseList does not reach an ExtendedListView. This
	        // style therefore repeats the row height and adds a white background.
	        BaseExtendedList = CreateStyle<ExtendedListView>(new Dictionary<BindableProperty, object>
	        {
		        { ListView.RowHeightProperty, 50 },
				{ VisualElement.BackgroundColorProperty, Color.White}
	        });

	        // BaseStack has no base. It gives a vertical stack with no gap between children,
	        // placed at the start horizontally and centred vertically.
	        BaseStack = CreateStyle<StackLayout>(new Dictionary<BindableProperty, object>
	        {
		        { View.HorizontalOptionsProperty, LayoutOptions.Start },
		        { View.VerticalOptionsProperty, LayoutOptions.Center },
		        { StackLayout.OrientationProperty, StackOrientation.Vertical },
		        { StackLayout.SpacingProperty, 0.0 }
	        });

	        // Based on BaseStack, so it keeps the Start/Center options and overrides orientation
	        // and spacing.
	        BaseHorizontalStack = CreateStyle<StackLayout>(new Dictionary<BindableProperty, object>
	        {
		        { StackLayout.OrientationProperty, StackOrientation.Horizontal },
		        { StackLayout.SpacingProperty, 2.0 }
	        }, BaseStack);

	        // This style is not based on BaseStack, so orientation and spacing keep the
	        // StackLayout defaults.
	        BlueBackgroundStackLayout = CreateStyle<StackLayout>(new Dictionary<BindableProperty, object>
	        {
		        { VisualElement.BackgroundColorProperty, BlueColor}
			});

	        // This differs from PromptText only in white text and MediumFontSize in place of black
	        // text and SmallFontSize.
	        WhitePromptText = CreateStyle<Label>(new Dictionary<BindableProperty, object>
	        {
		        { Label.TextColorProperty, Color.White }, 
		        { Label.HorizontalTextAlignmentProperty, TextAlignment.Start }, 
		        { View.HorizontalOptionsProperty, LayoutOptions.Start}, 
		        { View.VerticalOptionsProperty, LayoutOptions.Center}, 
		        { Label.FontSizeProperty, MediumFontSize}
	        });

	        PromptText = CreateStyle<Label>(new Dictionary<BindableProperty, object>
	        {
		        { Label.TextColorProperty, Color.Black }, 
		        { Label.HorizontalTextAlignmentProperty, TextAlignment.Start }, 
		        { View.HorizontalOptionsProperty, LayoutOptions.Start}, 
		        { View.VerticalOptionsProperty, LayoutOptions.Center}, 
		        { Label.FontSizeProperty, SmallFontSize},
		    });

	        // No text alignment is set, so the label's own alignment applies inside its
	        // Start/Center placement.
	        TitleLabel = CreateStyle<Label>(new Dictionary<BindableProperty, object>
			{
				{ View.HorizontalOptionsProperty, LayoutOptions.Start }, 
				{ View.VerticalOptionsProperty, LayoutOptions.Center}, 
				{ Label.TextColorProperty, GreenColor }, 
				{ Label.FontSizeProperty, MediumFontSize }
			});

	        // Only colour and size are set. Layout options come from the label itself or from the
	        // page.
	        TitleHeaderLabel = CreateStyle<Label>(new Dictionary<BindableProperty, object>
	        {
		        { Label.TextColorProperty, Color.White }, 
		        { Label.FontSizeProperty, LargeFontSize} 
	        });

			// Inherits colour and size from TitleLabel and only moves the label to the end.
			RightTitleLabel = CreateStyle<Label>(new Dictionary<BindableProperty, object>
	        {
		        { View.HorizontalOptionsProperty, LayoutOptions.End}, 
	        }, TitleLabel);

	        // The placeholder text is fixed and does not go through Translate.
	        SearchBarStyle = CreateStyle<SearchBar>(new Dictionary<BindableProperty, object>
	        {
		        { SearchBar.PlaceholderProperty, "Поиск..." },
		        { VisualElement.BackgroundColorProperty, Device.OnPlatform(GreenColor, Color.White, Color.White) },
		        { SearchBar.CancelButtonColorProperty, Color.White },
	        });
		}

		/// <summary>
		/// Set up login screen styles
		/// </summary>
		public static void SetUpLoginStyles()
        {
            // This runs after SetUpStyles, so PromptText is already assigned when ErrorText is
            // based on it at the end.
            Logger.Trace("Setting up login page styles", nameof(SetUpLoginStyles));

			// The logo is 60 high and 280 wide on iOS and Windows Phone, and 80 high and 300 wide
			// on Android.
			LogoImage = CreateStyle<Image>(new Dictionary<BindableProperty, object>
			{
				{ Image.SourceProperty, "main_logo.png"},
				{ VisualElement.HeightRequestProperty, Device.OnPlatform(60, 80, 60)},		
                { VisualElement.WidthRequestProperty, Device.OnPlatform(280, 300, 280)},
            });

	        // BaseGrid is assigned here, before the three grid styles below read it as their base.
	        // Moving it after them would give those grids a null base.
	        BaseGrid = CreateStyle<Grid>(new Dictionary<BindableProperty, object>
	        {
		        { View.HorizontalOptionsProperty, LayoutOptions.Fill},
		        { View.VerticalOptionsProperty, LayoutOptions.Fill},
		        { Grid.ColumnSpacingProperty, 0.0 },
		        { Grid.RowSpacingProperty, 0.0 },
	        });

            // Grids built on BaseGrid fill their parent with no row or column spacing.
            WhiteBackgroundGrid = CreateStyle<Grid>(new Dictionary<BindableProperty, object>
	        {
		        { VisualElement.BackgroundColorProperty, BackgroundColor}
			}, BaseGrid);

	        // The border colour matches the background and the thickness is 0, so only the 5-unit
	        // rounded corners show.
	        InputBackground = CreateStyle<ExtendedView>(new Dictionary<BindableProperty, object>
	        {
		        { ExtendedView.BackgroundColorProperty, Color.White },
                { ExtendedView.BorderColorProperty, Color.White },
                { ExtendedView.CornerRadiusProperty, 5 },
                { ExtendedView.BorderThicknessProperty, 0 },
            });

            // LightGrayColor fills this grid, on top of the fill layout and zero spacing from
            // BaseGrid.
            LightBackgroundGrid = CreateStyle<Grid>(new Dictionary<BindableProperty, object>
	        {
		        { VisualElement.BackgroundColorProperty, LightGrayColor}
			}, BaseGrid);

	        // BlueMenuColor has the same hex value as BlueColor, so this grid matches the colour
	        // of BlueBackgroundStackLayout.
	        BlueBackgroundGrid = CreateStyle<Grid>(new Dictionary<BindableProperty, object>
	        {
		        { VisualElement.BackgroundColorProperty, BlueMenuColor}
			}, BaseGrid);

	        // No font size is set here, so the size comes from the label or its default and only
	        // the family is bold.
	        LargeScoreText = CreateStyle<Label>(new Dictionary<BindableProperty, object>
	        {
		        { Label.TextColorProperty, Color.White }, 
		        { Label.HorizontalTextAlignmentProperty, TextAlignment.Start }, 
		        { Label.VerticalTextAlignmentProperty, TextAlignment.Start },
		        { View.HorizontalOptionsProperty, LayoutOptions.Start }, 
		        { View.VerticalOptionsProperty, LayoutOptions.Start },
				{ Label.FontFamilyProperty, FontBold},
	        });

	        // This has the same setters as LargeScoreText except the font family, so it uses the
	        // default font.
	        LargeNumberScoreText = CreateStyle<Label>(new Dictionary<BindableProperty, object>
	        {
		        { Label.TextColorProperty, Color.White}, 
		        { Label.HorizontalTextAlignmentProperty, TextAlignment.Start}, 
		        { Label.VerticalTextAlignmentProperty, TextAlignment.Start },
		        { View.HorizontalOptionsProperty, LayoutOptions.Start}, 
		        { View.VerticalOptionsProperty, LayoutOptions.Start },
	        });

	        // The text is centred vertically within the label, and the label is centred vertically
	        // in its parent.
	        MenuItemText = CreateStyle<Label>(new Dictionary<BindableProperty, object>
	        {
		        { View.HorizontalOptionsProperty, LayoutOptions.Start }, 
		        { View.VerticalOptionsProperty, LayoutOptions.Center}, 
		        { Label.HorizontalTextAlignmentProperty, TextAlignment.Start },
		        { Label.VerticalTextAlignmentProperty, TextAlignment.Center },
		        { Label.TextColorProperty, GreenColor }, 
		        { Label.FontSizeProperty, LargeFontSize },
	        });

	        // Only colour and alignment are set, so placement and size fall back to the label
	        // defaults.
	        SmallScoreText = CreateStyle<Label>(new Dictionary<BindableProperty, object>
	        {
		        { Label.TextColorProperty, Color.White }, 
		        { Label.HorizontalTextAlignmentProperty, TextAlignment.Start}, 
	        });

	        // The fill option stretches the entry across its parent. The white background matches
	        // InputBackground, so the entry blends into the rounded box behind it.
	        PromptInput = CreateStyle<ExtendedEntry>(new Dictionary<BindableProperty, object>
	        {
		        { View.HorizontalOptionsProperty, LayoutOptions.Fill}, 
		        { View.VerticalOptionsProperty, LayoutOptions.Center}, 
		        { ExtendedEntry.PlaceholderTextColorProperty, DarkGrayColor }, 
		        { ExtendedEntry.HasBorderProperty, false }, 
		        { Entry.HorizontalTextAlignmentProperty, TextAlignment.Start }, 
		        { ExtendedEntry.DisableSpellcheckProperty, true },
		        { VisualElement.BackgroundColorProperty, Color.White},
				{ Entry.TextColorProperty, Color.Black },
			});

	        // The background and a border of width 1 share GreenColor, so the border does not show
	        // as a separate edge.
	        GreenButton = CreateStyle<ExtendedButton>(new Dictionary<BindableProperty, object>
	        {
		        { VisualElement.HeightRequestProperty, Device.OnPlatform(30, 40, 30)}, 
		        { VisualElement.WidthRequestProperty, 280}, 
		        { Button.TextColorProperty, Color.White }, 
		        { VisualElement.BackgroundColorProperty, GreenColor}, 
		        { Button.BorderRadiusProperty, 6},
				{ Button.BorderColorProperty, GreenColor},
				{ Button.BorderWidthProperty, 1},
			});

	        // Built on PromptText, so it keeps the small left-aligned text and only changes colour
	        // and wrapping.
	        ErrorText = CreateStyle<Label>(new Dictionary<BindableProperty, object>
			{
				{ Label.TextColorProperty, Color.FromHex("D0021B") }, 
				{ Label.LineBreakModeProperty, LineBreakMode.WordWrap }
			}, PromptText);
		}

		/// <summary>
		/// Creates a Style object from a series of properties, with an optional style on which to base new object.
		/// </summary>
		/// <returns>The style.</returns>
		/// <param name="properties">Properties.</param>
		/// <param name="basedOn">Based on.</param>
		public static Style CreateStyle<T>(Dictionary<BindableProperty, object> properties, Style basedOn = null)
	    {
		    // The style targets exactly T, so derived controls only pick it up if it is set on
		    // them explicitly.
		    var style = new Style(typeof(T));

		    // A null basedOn leaves the style standing alone, with only its own setters.
		    if (basedOn != null)
		    {
			    // Where a property is set in both styles, the setter on this style wins over the
			    // one on the base style.
			    style.BasedOn = basedOn;
		    }

		    // Dictionary order decides the setter order; a key can appear only once, so a
		    // duplicate property fails while the dictionary is built.
		    foreach (var prop in properties)
		    {
			    // Each value is stored as given, with no conversion, so its type must suit the
			    // property it sets.
			    style.Setters.Add(prop.Key, prop.Value);
		    }

		    // A new Style is made on every call, so two calls with equal dictionaries still give
		    // distinct objects.
		    return style;
	    }
    }
}
