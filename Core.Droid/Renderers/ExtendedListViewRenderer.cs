/*
 * Makes list scrolling optional on Android. When the list view asks for it, move gestures are
 * swallowed and the scrollbar is hidden. The tap highlight and long-click are turned off for every
 * list.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Core.Views;
using Xamarin.Forms;
using Core.Droid.Renderers;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ExtendedListView), typeof(ExtendedListViewRenderer))]
namespace Core.Droid.Renderers
{
	public class ExtendedListViewRenderer : ListViewRenderer
	{
		private bool disableScroll;

		public ExtendedListViewRenderer ()
		{
		}

		public override bool DispatchTouchEvent (MotionEvent e)
		{
			// Only move events are consumed, so down and up events still reach the list and taps
			// on items keep working.
			if (disableScroll && e.Action == MotionEventActions.Move) {
				return true;
			}
			return base.DispatchTouchEvent (e);
		}


		protected override void OnElementChanged (ElementChangedEventArgs<Xamarin.Forms.ListView> e)
		{
			base.OnElementChanged (e);

			// Runs only on first attach; DisableScroll is read once here and later changes are not
			// picked up.
			if (e.OldElement == null && e.NewElement != null && Control != null) {
				var listView = (ExtendedListView)e.NewElement;

				if (listView != null) {
					Control.Selector = new ShapeDrawable { Alpha = 0 };
					// The &= can only turn the scrollbar off; it never enables one that was
					// already off.
					Control.VerticalScrollBarEnabled &= !listView.DisableScroll;
					disableScroll = listView.DisableScroll;
				}
				Control.LongClickable = false;
			}
		}

	}
}
