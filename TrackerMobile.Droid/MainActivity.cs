/*
 * Boots the Android side of a Xamarin.Forms app. On creation the activity starts Yandex Metrica
 * analytics, swaps the splash theme for the main theme, and sets up services and libraries. It
 * then records the screen size in density-scaled units and loads the Forms application. The
 * renderer keeps the ExtendedContentPage it renders when it is first attached.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Core.Models;
using Android.Graphics.Drawables;


using Core.Droid.Helpers;
using Core.Views;
using Xamarin.Forms.Platform.Android;
using Core.Logging;
using Core.Helpers;
using Xamarin.Forms;
using Android.Graphics;

using Core;
using YandexMetricaPCL;

namespace TrackerMobile.Droid
{
	[Activity (
        Label = "TrackerMobile",
        Theme = "@style/SplashTheme",
        Icon = "@drawable/icon",
        MainLauncher = true,
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class MainActivity : FormsAppCompatActivity
	{

        protected Xamarin.Forms.Application application;
        protected AppVersion AppVersion;
      
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            YandexMetricaConfig config = new YandexMetricaConfig("YOUR_YANDEX_METRICA_API_KEY") { TrackLocationEnabled = true, CollectInstalledApps = true };
            YandexMetricaAndroid.YandexMetricaImplementation.Activate(this, config, Application);
            // Replaces the SplashTheme declared on the activity with the theme used for the rest
            // of the app.
            SetTheme(Resource.Style.MyTheme);
            // Forms AppCompat builds its toolbar and tabs from these layouts, so they are set
            // before LoadApplication.
            ToolbarResource = Resource.Layout.Toolbar;
            TabLayoutResource = Resource.Layout.Tabbar;
           
            AppHelper.SetIoc();
            global::OxyPlot.Xamarin.Forms.Platform.Android.Forms.Init();
            Acr.UserDialogs.UserDialogs.Init(this);
            DisplayHelper.Initialize(Resources);
            // Forms is initialized before App.Create, so the application can build its pages.
            Forms.Init(this, savedInstanceState);

            application = App.Create();

            int widthPixels = Resources.DisplayMetrics.WidthPixels;
            int heightPixels = Resources.DisplayMetrics.HeightPixels;

            float scaledDensity = Resources.DisplayMetrics.ScaledDensity;
            // Rounds scaledDensity to a whole factor, so 2.75 becomes 3 and a 1080x1920 screen is
            // passed on as 360x640 at scale 3.
            int scale = (int)(Math.Round(scaledDensity));

            Logger.Trace("--- App Start ---", "OnCreate");
            UIHelper.SetDisplaySize(widthPixels / scale, heightPixels / scale, scale);
            LoadApplication(application);
        }
	}

    public class ContentPageRenderer : PageRenderer
    {
        private ExtendedContentPage parentPage;

        public ContentPageRenderer()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);
            // Acts only on first attachment, so a later element change keeps the page stored
            // first.
            if (e.NewElement != null && e.OldElement == null)
            { 
                var page = e.NewElement as ExtendedContentPage;
                // Pages of other types leave parentPage null.
                if (page != null)
                {
                    this.parentPage = page;
                }
            }
        }
    }
}
