/*
 * Renders the custom picker on Android as a single-line, non-selectable text field whose font,
 * alignment, text colors and optional dropdown arrow come from the bound element's properties. The
 * styling setters all run once when an element is attached. Afterwards, each property change
 * re-runs only the matching setter. The arrow is drawn only at attach time, so a later change to
 * HasDecorator has no visible effect.
 */
using Android.Graphics;
using Core.Droid;
using Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using System.ComponentModel;
using Core.Droid.Helpers;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;

[assembly: ExportRenderer(typeof(BindablePicker), typeof(BindablePickerRenderer))]

namespace Core.Droid
{
	public class BindablePickerRenderer : PickerRenderer
	{
		public BindablePickerRenderer()
		{
		}

		protected override void OnElementChanged (ElementChangedEventArgs<Picker> e)
		{
			base.OnElementChanged(e);

			// The cast yields null when no element is attached, which the check below relies on to
			// skip all styling.
			var view = (BindablePicker)Element;

			if (view != null) {
				
				SetFont (view);
				SetTextAlignment (view);
				SetBorder (view);
				SetTextColor (view);
				SetPlaceholderTextColor (view);
				SetDecorator (view);
				AddEllipsis();

				// small hack to prevent showing native keyboard.
				Control.SetCursorVisible(false);
				Control.SetTextIsSelectable(false);
			}
		}

		protected override void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged (sender, e);

			var view = (BindablePicker)Element;

			// At most one setter runs per change; properties not listed here, including
			// HasDecorator, are ignored.
			if (e.PropertyName == BindablePicker.FontProperty.PropertyName)
				SetFont(view);
			
			else if (e.PropertyName == BindablePicker.XAlignProperty.PropertyName)
				SetTextAlignment(view);

			else if (e.PropertyName == BindablePicker.HasBorderProperty.PropertyName)
				SetBorder(view);
			
			else if (e.PropertyName == Entry.TextColorProperty.PropertyName)
				SetTextColor(view);

			else if (e.PropertyName == BindablePicker.PlaceholderTextColorProperty.PropertyName)
				SetPlaceholderTextColor(view);

			// Runs after every property change, whichever property it was.
			AddEllipsis ();
		}

		private void SetDecorator(BindablePicker view)
		{

			if (!view.HasDecorator)
				return;
			
			// The icon box is one text line plus vertical padding, so the arrow scales with font
			// size and padding.
			var controlLineHeight = Control.LineHeight;
			var size = controlLineHeight + Control.PaddingTop + Control.PaddingBottom;

			// With a box of 60 (line height 40, padding 10 and 10), the points are (12,18),
			// (24,30) and (36,18): a downward chevron in the box's upper-left part.
			var ratio = 0.2f;
			var path = new Path();
			path.MoveTo(size * ratio, (size + size / 2.0f) * ratio);
			path.LineTo(2.0f * size * ratio, (2.0f * size + size / 2.0f) * ratio);
			path.LineTo(3.0f * size * ratio, (size + size / 2.0f) * ratio);
			path.MoveTo(4.0f *  size * ratio, 4.0f * size * ratio);

			// The path coordinates are in a size-by-size space that the shape stretches to the
			// bounds set below.
			var shapeDrawable = new ShapeDrawable (new PathShape (path, size, size));

			var paint = new Paint () {
				AntiAlias = true,
				Color = global::Android.Graphics.Color.Gray,
				StrokeWidth = 2.0f * DisplayHelper.Density
			};

			paint.SetStyle (Paint.Style.Stroke);
			shapeDrawable.Paint.Set(paint);
			shapeDrawable.SetAlpha (255);
			shapeDrawable.SetBounds (0, 0, (int)size, (int)size);

			var transparent = new ColorDrawable (global::Android.Graphics.Color.Transparent);
			// The transparent drawable fills the left compound slot and is two density-scaled
			// pixels narrower than the arrow.
			transparent.SetBounds (0, 0, (int)(size - 2.0f * DisplayHelper.Density), (int)(size - 2.0f * DisplayHelper.Density));
			transparent.SetAlpha (0);

			// The transparent drawable goes in the left slot and the arrow in the right; the top
			// and bottom slots stay empty.
			Control.SetCompoundDrawables (transparent, null, shapeDrawable, null);			
		}

		private void SetBorder(BindablePicker view)
		{
		}

		private void SetTextAlignment(BindablePicker view)
		{
            // Alignment values other than these three leave the existing gravity as it is.
            switch (view.XAlign)
            {
                case TextAlignment.Center:

                    Control.Gravity = global::Android.Views.GravityFlags.Center;

                    break;

                case TextAlignment.End:

                    Control.Gravity = global::Android.Views.GravityFlags.End;

                    break;

                case TextAlignment.Start:

                    Control.Gravity = global::Android.Views.GravityFlags.Start;

                    break;
            }
		}

		private void SetFont(BindablePicker view)
		{
            // With the default font, both text size and typeface keep the control's current
            // values.
            if (view.Font != Font.Default)
            {
                Control.TextSize = view.Font.ToScaledPixel();

                // Three family names load matching font files from the app's assets; any other
                // family changes only the size.
                switch (view.Font.FontFamily)
                {
                    case "OpenSans":

                        var openSansRegularTypeface = Typeface.CreateFromAsset (Forms.Context.Assets, "fonts/OpenSans_Regular.ttf");
                        Control.Typeface = openSansRegularTypeface;

                        break;

                    case "OpenSans-Semibold":

                        var openSansSemiboldTypeface = Typeface.CreateFromAsset (Forms.Context.Assets, "fonts/OpenSans_Semibold.ttf");
                        Control.Typeface = openSansSemiboldTypeface;

                        break;

                    case "OpenSans-Bold":

                       var openSansBoldTypeface = Typeface.CreateFromAsset (Forms.Context.Assets, "fonts/OpenSans_Bold.ttf");
                        Control.Typeface = openSansBoldTypeface;

                        break;
                }
            }
		}

		private void SetTextColor(BindablePicker view)
		{
            // The text color is applied only when the picker has a non-empty Title and a
            // non-default color.
            if (!string.IsNullOrEmpty(view.Title) && view.TextColor != Xamarin.Forms.Color.Default)
				Control.SetTextColor(view.TextColor.ToAndroid());
		}

		private void SetPlaceholderTextColor(BindablePicker view)
		{
			// A default placeholder color leaves the native hint color unchanged.
			if (view.PlaceholderTextColor != Xamarin.Forms.Color.Default)
				Control.SetHintTextColor(view.PlaceholderTextColor.ToAndroid());
		}

		private void AddEllipsis()
		{
			Control.SetSingleLine ();
		}
	}
}
