/*
 * Gives every Entry on Android a white background, both on the renderer view and on the native
 * text control. It picks the background API by platform level: the Background property above
 * IceCreamSandwichMr1, SetBackgroundDrawable at or below it.
 */
using Android.Graphics.Drawables;
using Android.OS;
using Core;
using Core.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry), typeof(CustomEntryRenderer))]
namespace Core.Droid
{
	public class CustomEntryRenderer: EntryRenderer
    {
		public CustomEntryRenderer ()
		{
		}

		protected override void OnElementChanged (ElementChangedEventArgs<Entry> e)
		{
            base.OnElementChanged(e);

			if (Build.VERSION.SdkInt > BuildVersionCodes.IceCreamSandwichMr1) {
				this.Background = new ColorDrawable (Android.Graphics.Color.White);
			} else {
				this.SetBackgroundDrawable(new ColorDrawable (Android.Graphics.Color.White));
			}
				
            if (Control != null)
            {
                Control.SetBackgroundColor(Android.Graphics.Color.White);
            }
		}
	}
}
