/*
 * Draws a chart's Y axis from a RangeSettings value: assigning YAxisSettings runs a static
 * callback that sets the axis range to the extended minimum and maximum and replaces the axis's
 * custom labels. GetTicks walks that extended range in steps of the major spacing, splits each
 * step into minor ticks, and flags ticks that lie only in the extended range. Only labelled ticks,
 * which are the major ones, reach the axis.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Charts;
using Unme.Common;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    /// <summary>
    /// Interaction logic for ChartControl.xaml
    /// </summary>
    public partial class ChartControl : INotifyPropertyChanged
    {

        public ChartControl()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty YAxisSettingsProperty = DependencyProperty.Register(
            nameof(YAxisSettings), typeof (RangeSettings), typeof (ChartControl),
            new FrameworkPropertyMetadata(null, PropertyChangedCallback));

        public RangeSettings YAxisSettings
        {
            get { return (RangeSettings) GetValue(YAxisSettingsProperty); }
            set { SetValue(YAxisSettingsProperty, value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (dependencyPropertyChangedEventArgs.Property == YAxisSettingsProperty)
            {
                var bc = (ChartControl) dependencyObject;
                var newTicks = GetTicks(bc.YAxisSettings).ToList();
                ((Axis2D) bc.Diagram.AxisY).CustomLabels.Clear();
                ((Axis)bc.Diagram.AxisY).WholeRange.SetMinMaxValues(bc.YAxisSettings.ExtendedMinimum, bc.YAxisSettings.ExtendedMaximum);
                // Minor ticks carry no label and are skipped here, so the axis gets one custom
                // label per major tick that lies within the extended range.
                foreach (Tick tick in newTicks)
                {
                    if (!StringUtility.IsNullOrEmpty(tick.Label))
                    {
                        ((Axis2D) bc.Diagram.AxisY).CustomLabels.Add(new CustomAxisLabel { Content = tick.Label, Value = tick.Position });
                    }
                }
            }
        }

        private static IEnumerable<Tick> GetTicks(RangeSettings trendChartSettings)
        {
            if (trendChartSettings.MajorIntervalSpacing == null)
            {
                yield break;
            }

            // Counts the decimal places of the major spacing: 0.25 prints as "0.25", the part
            // after '.' has 2 characters, so labels use format "N2"; a spacing of 5 gives "N0".
            var minorTickCount = decimal.Parse(trendChartSettings.MajorIntervalSpacing.ToString(), NumberStyles.Any);
            var parts = minorTickCount.ToString(CultureInfo.InvariantCulture).Split('.');
            var digits = parts.Length > 1 ? parts[1].Length : 0;
            var numberFormat = "N" + digits;
            float minorTickSpacing = trendChartSettings.MajorIntervalSpacing.Value / trendChartSettings.NumOfMinorIntervals;

            var rangeDiff =
                trendChartSettings.ExtendedMaximum -
                trendChartSettings.ExtendedMinimum;

            // Rounds up so the last major tick reaches or passes ExtendedMaximum: range 0 to 10
            // with spacing 2.5 gives 4 intervals and ticks at 0, 2.5, 5, 7.5 and 10; range 0 to 9
            // also gives Ceiling(3.6) = 4, and the tick at 10 is then dropped by the range checks
            // below.
            var numberOfMajorIntervals = (int)Math.Ceiling(rangeDiff / trendChartSettings.MajorIntervalSpacing.Value);

            for (var i = 0; i <= numberOfMajorIntervals; i++)
            {
                // Rounding to the spacing's decimal places keeps repeated float arithmetic on the
                // intended grid.
                var majorTickValue = (float)Math.Round(trendChartSettings.ExtendedMinimum + (i * trendChartSettings.MajorIntervalSpacing.Value), digits);

                // A tick inside Minimum..Maximum is normal; one outside it but inside the extended
                // range is flagged IsExtendedRange; one outside both is not returned.
                if (majorTickValue <= trendChartSettings.Maximum &&
                    majorTickValue >= trendChartSettings.Minimum)
                {
                    yield return new Tick { Position = majorTickValue, Label = majorTickValue.ToString(numberFormat, CultureInfo.CurrentUICulture) };
                }
                else if (majorTickValue <= trendChartSettings.ExtendedMaximum &&
                    majorTickValue >= trendChartSettings.ExtendedMinimum)
                {
                    yield return new Tick
                    {
                        Position = majorTickValue,
                        Label = majorTickValue.ToString(numberFormat, CultureInfo.CurrentUICulture),
                        IsExtendedRange = true
                    };
                }

                // Adds NumOfMinorIntervals - 1 minor ticks per major interval and none after the
                // last major tick; with spacing 2.5 and 5 minor intervals the ticks after 0 are
                // 0.5, 1.0, 1.5 and 2.0.
                for (var j = 1;
                    j < trendChartSettings.NumOfMinorIntervals && i != numberOfMajorIntervals;
                    j++)
                {
                    var minorTickValue = majorTickValue + j * minorTickSpacing;

                    if (minorTickValue <= trendChartSettings.Maximum &&
                        minorTickValue >= trendChartSettings.Minimum)
                    {
                        yield return new Tick { Position = minorTickValue };
                    }
                    else if (minorTickValue <= trendChartSettings.ExtendedMaximum &&
                        minorTickValue >= trendChartSettings.ExtendedMinimum)
                    {
                        yield return new Tick { Position = minorTickValue, IsExtendedRange = true };
                    }
                }
            }
        }
    }
}
