// Stand-in for OxyPlot.Xamarin.Forms, which no registry serves for Xamarin.Forms 5 here: a view
// holding the plot model; nothing is drawn.
using OxyPlot;

namespace OxyPlot.Xamarin.Forms
{
    public class PlotView : global::Xamarin.Forms.View
    {
        public static readonly global::Xamarin.Forms.BindableProperty ModelProperty =
            global::Xamarin.Forms.BindableProperty.Create(nameof(Model), typeof(PlotModel), typeof(PlotView));

        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }
    }
}

namespace OxyPlot.Xamarin.Forms.Platform.Android
{
    public static class Forms
    {
        public static void Init()
        {
        }
    }
}
