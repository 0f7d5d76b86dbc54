// Stand-in for Android.Views and Android.Widget of Mono.Android, which need the Android workload:
// the view members the app's renderers call. Nothing is drawn: these only hold values.
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public enum MotionEventActions
    {
        Move = 2
    }

    public class MotionEvent
    {
        public MotionEventActions Action { get; set; }
    }

    [System.Flags]
    public enum GravityFlags
    {
        End = 8388613,
        Start = 8388611,
        Center = 17
    }

    public class View
    {
        public Drawable Background { get; set; }

        public int PaddingTop { get; set; }

        public int PaddingBottom { get; set; }

        public bool VerticalScrollBarEnabled { get; set; } = true;

        public bool LongClickable { get; set; }

        public void SetBackgroundDrawable(Drawable d)
        {
            Background = d;
        }

        public void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
        }

        /// <summary>
        /// Always false here and nothing handles the event, unlike Android, where it reaches the
        /// view's touch handling.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            return false;
        }
    }

    public class ViewGroup : View
    {
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public int LineHeight { get; set; }

        public float TextSize { get; set; } = 14;

        public Typeface Typeface { get; set; }

        public Android.Views.GravityFlags Gravity { get; set; }

        /// <summary>
        /// Empty here: the colour is dropped, unlike Android.
        /// </summary>
        public void SetTextColor(Color color)
        {
        }

        public void SetHintTextColor(Color color)
        {
        }

        public void SetSingleLine()
        {
        }

        public void SetCursorVisible(bool visible)
        {
        }

        public void SetTextIsSelectable(bool selectable)
        {
        }

        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }
    }

    public class EditText : TextView
    {
    }

    public class ListView : Android.Views.ViewGroup
    {
        public Drawable Selector { get; set; }
    }
}
