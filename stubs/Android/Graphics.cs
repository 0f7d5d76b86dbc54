// Stand-in for Android.Graphics, Android.Graphics.Drawables and Android.Graphics.Drawables.Shapes
// of Mono.Android, which need the Android workload. Nothing is drawn: these only hold values.
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color White { get { return new Color(255, 255, 255, 255); } }
        public static Color Gray { get { return new Color(136, 136, 136, 255); } }
        public static Color Transparent { get { return new Color(0, 0, 0, 0); } }
    }

    public class Paint
    {
        public sealed class Style
        {
            public static Style Stroke { get; } = new Style();
        }

        public bool AntiAlias { get; set; }
        public Color Color { get; set; }
        public float StrokeWidth { get; set; }

        /// <summary>
        /// The style is ignored in this stub, unlike Android, where SetStyle decides whether shapes
        /// are filled or stroked.
        /// </summary>
        public void SetStyle(Style style)
        {
        }

        public void Set(Paint src)
        {
            AntiAlias = src.AntiAlias;
            Color = src.Color;
            StrokeWidth = src.StrokeWidth;
        }
    }

    /// <summary>
    /// MoveTo and LineTo record nothing in this stub, unlike Android, where they add segments to
    /// the path.
    /// </summary>
    public class Path
    {
        public void MoveTo(float x, float y)
        {
        }

        public void LineTo(float x, float y)
        {
        }
    }

    public class Typeface
    {
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            return new Typeface();
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable
    {
        public int Alpha { get; set; } = 255;

        public void SetAlpha(int alpha)
        {
            Alpha = alpha;
        }

        public void SetBounds(int left, int top, int right, int bottom)
        {
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
        }
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable()
        {
        }

        public ShapeDrawable(Shapes.Shape s)
        {
        }

        public Paint Paint { get; } = new Paint();
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape
    {
    }

    public class PathShape : Shape
    {
        public PathShape(Path path, float stdWidth, float stdHeight)
        {
        }
    }
}
