/*
 * Draws one month of daily work hours as an OxyPlot chart inside graphView. GraphData and
 * PersonInfo are bound to the WorkHoursGraphData and MyPersonInfo properties of the page's binding
 * context. A PersonInfo change only records the number of days in the month. A GraphData change
 * caches the data in a static field and rebuilds the whole chart, so the x axis uses whatever day
 * count is set at that moment. CleanOxyPlotModel drops the current plot and redraws it from the
 * cached data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Models;
using Core.Helpers;

using Xamarin.Forms;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Xamarin.Forms;
using OxyPlot.Series;

namespace TrackerMobile
{
    public partial class MainUserPage : ContentPage
    {
        /// <summary>
        /// Set from PersonInfo and zero until then; at zero the x axis spans only 0.1 to 0.9.
        /// </summary>
        int daysInMonth;

        PlotModel plotModel;
        PlotView plotView;

        /// <summary>
        /// Static, so every page instance shares it; CleanOxyPlotModel redraws from it.
        /// </summary>
        static WorkHoursGraphData _graphData;
        /// <summary>
        /// 64 colours from six stops at 0, 0.2, 0.4, 0.6, 0.8 and 1: red through the first 40% of
        /// the range, yellow at 60%, green from 80%.
        /// </summary>
        static OxyPalette palette = OxyPalette.Interpolate(64,
            OxyColors.Red,
            OxyColors.Red,
            OxyColors.Red,
            OxyColors.Yellow,
            OxyColors.Green,
            OxyColors.Green);

        [Hockey]
        public MainUserPage()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, string.Empty);
            // These bindings resolve against the BindingContext, and each new value runs the
            // matching static change callback.
            SetBinding(GraphDataProperty, new Binding("WorkHoursGraphData"));
            SetBinding(PersonInfoProperty, new Binding("MyPersonInfo"));
        }

        public static readonly BindableProperty GraphDataProperty
            = BindableProperty.Create("GraphData", typeof(object), typeof(MainUserPage), null, BindingMode.OneWay, null, GraphDataChanged);
        public object GraphData
        {
            get { return GetValue(GraphDataProperty); }
            set { SetValue(GraphDataProperty, value); }
        }
        static void GraphDataChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A null value leaves both the cached data and the shown chart as they are.
            if (newValue == null) return;

            var page = (MainUserPage)bindable;

            // Cached for CleanOxyPlotModel; a value of any other type caches null.
            _graphData = newValue as WorkHoursGraphData;

            page.UpdateGraphData(newValue);
        }

        public static readonly BindableProperty PersonInfoProperty
            = BindableProperty.Create("PersonInfo", typeof(object), typeof(MainUserPage), null, BindingMode.OneWay, null, PersonInfoChanged);

        public object PersonInfo
        {
            get { return GetValue(PersonInfoProperty); }
            set { SetValue(PersonInfoProperty, value); }
        }

        static void PersonInfoChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue == null) return;
            
            var page = (MainUserPage)bindable;

            if (newValue != null)
            {
                // Example: year 2016, month 2 gives 29, so the next chart's x axis runs from 0.1
                // to 29.9. The chart is not redrawn here.
                page.daysInMonth = DateTime.DaysInMonth(((Person)newValue).year, ((Person)newValue).month);
            }

        }

        /// <summary>
        /// Rebuilds the chart from the static cache; if nothing is cached, graphView is left empty.
        /// </summary>
        public void CleanOxyPlotModel()
        {
            plotView = null;
            plotModel = null;

            UpdateGraphData(_graphData);
        }

        [Hockey]
        public void UpdateGraphData(object data)
        {
            // Cleared first, so null or empty data leaves a blank area instead of the previous
            // chart.
            graphView.Content = null;

            if (data == null)
            {
                return;
            }

            WorkHoursGraphData wData = (WorkHoursGraphData)data;

            // Falls back to zero when there are no days, because Max throws on an empty sequence.
            double maxWorkHours = wData.WorkDays.Any() ? wData.WorkDays.Max(d => d.Hours) : 0;

            double normWorkHours = 8.5;
            // Rounds the peak to whole hours and adds one for headroom, e.g. 9.6 formats as "10"
            // and gives maxY 11. Any result below the 8.5-hour norm is raised to 8.5.
            double maxY = int.Parse(maxWorkHours.ToString("F0")) + 1.0;
            if (maxY < normWorkHours)
                maxY = normWorkHours;

            // select axis values
            List<WorkHoursData> workHoursValues = wData.WorkDays.ToList();

            // With no days there is nothing to plot, so the cleared graph area stays blank.
            if (workHoursValues.Count == 0)
                return;

#region Chart

            // On Android the font size and margins scale with UIHelper.Scale; the margins use its
            // 0.3 power, so they grow more slowly than the font.
            plotModel = new PlotModel
            {
                Background = OxyColors.Transparent,
                PlotAreaBackground = OxyColors.Transparent,
                PlotAreaBorderColor = OxyColors.Transparent,
                LegendItemSpacing = 0,
                LegendPadding = 0,
                LegendColumnSpacing = 0,
                LegendMargin = 2,

                DefaultFontSize = Device.OnPlatform(6.0, 4.0 * UIHelper.Scale, 6.0),
                DefaultFont = Styles.FontRegular,
                IsLegendVisible = false,
                Padding = new OxyThickness(0, 0, 0, 0),
                
                PlotMargins = Device.OnPlatform(new OxyThickness(40, 25, 10, 15),
                    new OxyThickness( 40 * Math.Pow(UIHelper.Scale, 0.3), 25 * Math.Pow(UIHelper.Scale, 0.3), 10, 15 * Math.Pow(UIHelper.Scale, 0.3)),
                    new OxyThickness(40, 25, 10, 15)),
            };

            #region X Axis
            // Most of a unit of padding on each side keeps the first and last markers off the
            // edges, e.g. 30 days spans 0.1 to 30.9.
            var axisX = new LinearAxis
            {
                Position = AxisPosition.Bottom,

                MinorTickSize = 0,
                MajorTickSize = 0,
                IntervalLength = 1,
                 
                 MajorStep = 1,


                IsPanEnabled = false,
                IsZoomEnabled = false,


                Minimum =  0.1,
                Maximum = daysInMonth + 0.9,
            };

            // Hidden axis that fixes the vertical range at 0 to maxY; its only visible output is
            // the faint blue gridlines added below.
            var axisY = new LinearAxis
            {
                Position = AxisPosition.Right,

                MinimumPadding = 5,
                MinorTickSize = 0,
                MajorTickSize = 0,
                IntervalLength = 1,

                MajorStep = 1,

                IsPanEnabled = false,
                IsZoomEnabled = false,


                Minimum = 0,
                Maximum = maxY,

                ExtraGridlineThickness = 1,
                ExtraGridlineColor = OxyColor.FromArgb(10, 0, 161, 241),

                IsAxisVisible = false,

                Layer = AxisLayer.BelowSeries
            };
            #endregion

            #region ColorAxis
            // Fixed 0–12 scale drawn over 12/maxY of the plot height, so any value sits at
            // value/maxY, level with the same value on the y axis. Example: maxY 11 gives an
            // EndPosition of about 1.09. Its dashed dark-red gridline therefore marks the 8.5-hour
            // norm on the chart.
            var colorAxis = new LinearColorAxis
            {
                MinimumPadding = 5,
                MajorStep = 2,
                MinorTickSize = 0,
                Position = AxisPosition.Left,
                HighColor = OxyColors.Green,
                LowColor = OxyColors.Red,
                Palette = palette,
                Maximum = 12,
                EndPosition = 12.0 / maxY,

                ExtraGridlineStyle = LineStyle.Dash,
                ExtraGridlineThickness = 1,
                ExtraGridlineColor = OxyColors.DarkRed,
                ExtraGridlines = new[] { normWorkHours },

                Minimum = 0,
            };
            #endregion

            // Gridlines at each even hour strictly between 0 and maxY, e.g. maxY 11 gives 2, 4, 6,
            // 8 and 10.
            var yExtraGridlines = new List<double>();
            for (double i = 0; i <= maxY; i += 2)
            {
                if (i > 0 && i < maxY)
                {
                    yExtraGridlines.Add(i);
                }
            }
            axisY.ExtraGridlines = yExtraGridlines.ToArray();
          
            // set axis
            plotModel.Axes.Add(axisX);
            plotModel.Axes.Add(axisY);
            plotModel.Axes.Add(colorAxis);

            // draw line points
            TwoColorLineSeries twoColorLineSeriesPositive = new TwoColorLineSeries
            {
                MarkerFill = OxyColors.Green,
                MarkerStrokeThickness = Device.OnPlatform(3, 3, 3),
                MarkerType = MarkerType.Circle,
                MarkerSize = Device.OnPlatform(3, 4, 3),

                BrokenLineThickness = Device.OnPlatform(2, 3, 2),
                StrokeThickness = Device.OnPlatform(2, 3, 2),

                Limit = normWorkHours,
                Color = OxyColors.Green,
                Color2 = OxyColors.Red,
            };
            // Both two-colour series switch from green to red at the 8.5-hour limit and differ
            // only in marker fill, so the marker colour shows which series a point belongs to.
            TwoColorLineSeries twoColorLineSeriesNegative = new TwoColorLineSeries
            {
                MarkerFill = OxyColors.Red,
                MarkerStrokeThickness = Device.OnPlatform(3, 3, 3),
                MarkerType = MarkerType.Circle,
                MarkerSize = Device.OnPlatform(3, 4, 3),

                BrokenLineThickness = Device.OnPlatform(2, 3, 2),
                StrokeThickness = Device.OnPlatform(2, 3, 2),

                Limit = normWorkHours,
                Color = OxyColors.Green,
                Color2 = OxyColors.Red,
            };
            // Aqua series that gets real points only from non-working days.
            LineSeries lineSeriesNonWorking = new LineSeries
            {
                MarkerStrokeThickness = Device.OnPlatform(3, 3, 3),
                MarkerType = MarkerType.Circle,
                MarkerSize = Device.OnPlatform(3, 4, 3),

                BrokenLineThickness = Device.OnPlatform(2, 3, 2),
                StrokeThickness = Device.OnPlatform(2, 3, 2),

                MarkerFill = OxyColors.Aqua,
                Color = OxyColors.Aqua,
            };


            // Each day adds one entry to every series, either a point or Undefined, so the three
            // series stay aligned day by day and Undefined marks a gap.
            foreach (WorkHoursData item in workHoursValues)
            {
                // A day with effectively zero hours is left out of all three series.
                if (Math.Abs(item.Hours) < Constants.Epsilon)
                {
                    lineSeriesNonWorking.Points.Add(DataPoint.Undefined);
                    twoColorLineSeriesPositive.Points.Add(DataPoint.Undefined);
                    twoColorLineSeriesNegative.Points.Add(DataPoint.Undefined);
                    continue;
                }

                // A working day never appears in the aqua series.
                if (item.isWorkDay)
                {
                    lineSeriesNonWorking.Points.Add(DataPoint.Undefined);

                    // At or above the norm, a working day goes only into the green-marker series.
                    if (item.Hours >= normWorkHours)
                    {
                        twoColorLineSeriesNegative.Points.Add(DataPoint.Undefined);

                        twoColorLineSeriesPositive.Points.Add(
                            new DataPoint(
                                Axis.ToDouble(item.WorkDay),
                                item.Hours));
                    }
                    else
                    {
                        // Below the norm, the point goes into both two-colour series, and the
                        // red-marker series is drawn over it.
                        twoColorLineSeriesNegative.Points.Add( new DataPoint(
                               Axis.ToDouble(item.WorkDay),
                               item.Hours) );
                        twoColorLineSeriesPositive.Points.Add( new DataPoint(
                              Axis.ToDouble(item.WorkDay),
                              item.Hours));
                    }

                }
                else
                {
                    // A non-working day with hours goes into all three series, so the aqua point
                    // drawn last covers the others.
                    twoColorLineSeriesNegative.Points.Add( new DataPoint(
                              Axis.ToDouble(item.WorkDay),
                              item.Hours));
                    twoColorLineSeriesPositive.Points.Add( new DataPoint(
                              Axis.ToDouble(item.WorkDay),
                              item.Hours));

                    lineSeriesNonWorking.Points.Add(new DataPoint(
                             Axis.ToDouble(item.WorkDay),
                             item.Hours));
                }

            }

            // Series draw in the order they are added, so red markers cover green and aqua covers
            // both.
            plotModel.Series.Add(twoColorLineSeriesPositive);
            plotModel.Series.Add(twoColorLineSeriesNegative);
            plotModel.Series.Add(lineSeriesNonWorking);
#endregion

            // Fills the whole graph area; assigning it to graphView replaces the earlier PlotView.
            plotView = new PlotView { VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Fill, Model = plotModel };

            graphView.Content = plotView;
        }
    }
}
