/*
 * Colors each Android list cell's native view with the BackgroundColor of its custom cell. It does
 * this every time a view is produced, including when a recycled view is reused, so the colors stay
 * right while scrolling.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Core.Views;
using Xamarin.Forms;
using Core.Droid.Renderers;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ExtendedViewCell), typeof(ExtendedViewCellRenderer))]
namespace Core.Droid.Renderers
{
	public class ExtendedViewCellRenderer : ViewCellRenderer
	{
		public ExtendedViewCellRenderer ()
		{
		}

		protected override global::Android.Views.View GetCellCore (Cell item, global::Android.Views.View convertView, ViewGroup parent, Context context)
		{
			// A direct cast, so an item that is not the custom cell type throws here before any
			// view is built.
			var newItem = (ExtendedViewCell)item;
			var cellView = base.GetCellCore (item, convertView, parent, context);

			if (cellView != null) {
				// Same platform-level split as the entry renderer: the Background property above
				// IceCreamSandwichMr1, SetBackgroundDrawable otherwise.
				if (Build.VERSION.SdkInt > BuildVersionCodes.IceCreamSandwichMr1) {
					cellView.Background = new ColorDrawable (newItem.BackgroundColor.ToAndroid ());
				} else {
					cellView.SetBackgroundDrawable (new ColorDrawable (newItem.BackgroundColor.ToAndroid ()));
				}
			}
				
			return cellView;
		}
	}
}
