// Stand-in for Xamarin.Forms.Platform.Android (the Android half of Xamarin.Forms), which needs the
// Android workload: the activity that loads the app, the renderer bases the app's renderers
// extend, and the colour and font conversions they call. Nothing is rendered: renderers are only
// registered (Forms.Init), never created.
using System;
using System.ComponentModel;
using AActivity = Android.App.Activity;
using AColor = Android.Graphics.Color;
using AContext = Android.Content.Context;
using AEditText = Android.Widget.EditText;
using AListView = Android.Widget.ListView;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AActivity
    {
        public static int ToolbarResource { get; set; }

        public static int TabLayoutResource { get; set; }

        /// <summary>
        /// Makes the app current and shows its MainPage, and each MainPage after it.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            global::Xamarin.Forms.Application.Current = application;
            Screen.Show(application);
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement NewElement { get; }

        public TElement OldElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : AViewGroup, IRegisterable where TElement : VisualElement
    {
        public TElement Element { get; private set; }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        public TNativeView Control { get; private set; }
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
    }

    public class EntryRenderer : ViewRenderer<Entry, AEditText>
    {
    }

    public class PickerRenderer : ViewRenderer<Picker, AEditText>
    {
    }

    public class ListViewRenderer : ViewRenderer<ListView, AListView>
    {
    }

    public class CellRenderer : IRegisterable
    {
        protected virtual AView GetCellCore(Cell item, AView convertView, AViewGroup parent, AContext context)
        {
            return null;
        }
    }

    public class ViewCellRenderer : CellRenderer
    {
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self)
        {
            return new AColor((byte)(byte.MaxValue * self.R), (byte)(byte.MaxValue * self.G), (byte)(byte.MaxValue * self.B), (byte)(byte.MaxValue * self.A));
        }
    }

    public static class FontExtensions
    {
        /// <summary>
        /// The font's size in scaled pixels; the default font is 14.
        /// </summary>
        public static float ToScaledPixel(this Font self)
        {
            return self.IsDefault ? 14 : (float)self.FontSize;
        }
    }
}
