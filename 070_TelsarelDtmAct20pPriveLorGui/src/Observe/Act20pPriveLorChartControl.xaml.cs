/*
 * Keeps a chart's input and output Y axes in step with two RangeSettings values. Setting either
 * dependency property runs one shared static callback, which sets the matching axis's whole range
 * to the settings' extended minimum and maximum and replaces that axis's custom labels. The labels
 * come from GetTicks, which steps up from the extended minimum in major-interval spacing, fills
 * minor ticks in between and labels only the major ones, with as many decimals as the spacing has.
 * Input settings drive the diagram's primary Y axis; output settings drive the secondary Y axis
 * named AnalogOutputAxis.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Charts;
using Unme.Common;
using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Observe
{
    /// <summary>
    /// Interaction logic for Act20pPriveLorChartControl.xaml
    /// </summary>
    public partial class Act20pPriveLorChartControl
    {
        #region Constructor

        public Act20pPriveLorChartControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Dependency properties

        /// <summary>
        /// Both properties register the same PropertyChangedCallback, which tells them apart by the
        /// Property field of the change arguments.
        /// </summary>
        public static readonly DependencyProperty InputYAxisSettingsProperty = DependencyProperty.Register(
            "InputYAxisSettings", typeof (RangeSettings), typeof (Act20pPriveLorChartControl), new FrameworkPropertyMetadata(default(RangeSettings), PropertyChangedCallback));

        public static readonly DependencyProperty OutputYAxisSettingsProperty = DependencyProperty.Register(
            "OutputYAxisSettings", typeof(RangeSettings), typeof(Act20pPriveLorChartControl), new FrameworkPropertyMetadata(default(RangeSettings), PropertyChangedCallback));

        #endregion

        #region Public Properties

        public RangeSettings InputYAxisSettings
        {
            get { return (RangeSettings) GetValue(InputYAxisSettingsProperty); }
            set { SetValue(InputYAxisSettingsProperty, value); }
        }

        public RangeSettings OutputYAxisSettings
        {
            get { return (RangeSettings)GetValue(OutputYAxisSettingsProperty); }
            set { SetValue(OutputYAxisSettingsProperty, value); }
        }

        #endregion

        #region Private Methods & Properties

        /// <summary>
        /// Rebuilds one axis per change: the primary Y axis for input settings, the named secondary
        /// axis for output settings. Any other property reaching here changes nothing.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (dependencyPropertyChangedEventArgs.Property == InputYAxisSettingsProperty)
            {
                var control = (Act20pPriveLorChartControl) dependencyObject;

                // Ticks are computed into a list before the old labels are cleared. With no major
                // spacing the list is empty, so the axis still gets its new range but ends up with
                // no custom labels.
                var ticks = GetTicks(control.InputYAxisSettings).ToList();

                control.XyDiagram2D.AxisY.CustomLabels.Clear();

                // The axis spans the extended range rather than the normal Minimum..Maximum, so
                // ticks flagged as extended still fall on the visible axis.
                control.XyDiagram2D.AxisY.WholeRange.SetMinMaxValues(control.InputYAxisSettings.ExtendedMinimum, control.InputYAxisSettings.ExtendedMaximum);

                foreach (var tick in ticks)
                {
                    // Only major ticks carry a label, so minor ticks add nothing here; the
                    // IsExtendedRange flag is not read by this method.
                    if (!tick.Label.IsNullOrEmpty())
                    {
                        control.XyDiagram2D.AxisY.CustomLabels.Add(new CustomAxisLabel { Content = tick.Label, Value = tick.Position});
                    }
                }
            }
            else if (dependencyPropertyChangedEventArgs.Property == OutputYAxisSettingsProperty)
            {
                var control = (Act20pPriveLorChartControl)dependencyObject;
                var ticks = GetTicks(control.OutputYAxisSettings).ToList();

                const string outputYAxisName = "AnalogOutputAxis";
                var axes = control.XyDiagram2D.SecondaryAxesY;
                // The output axis is found by its name among the diagram's secondary Y axes, not
                // by its position in that collection.
                var indexOfOutputAxis = axes.FindIndex(t => t.Name == outputYAxisName);
                var outputAxis = axes[indexOfOutputAxis];

                outputAxis.CustomLabels.Clear();

                outputAxis.WholeRange.SetMinMaxValues(control.OutputYAxisSettings.ExtendedMinimum, control.OutputYAxisSettings.ExtendedMaximum);

                foreach (var tick in ticks)
                {
                    if (!tick.Label.IsNullOrEmpty())
                    {
                        outputAxis.CustomLabels.Add(new CustomAxisLabel { Content = tick.Label, Value = tick.Position });
                    }
                }
            }
        }

        /// <summary>
        /// Lazily yields major and minor ticks across the extended range, each flagged by whether
        /// it lies inside the normal Minimum..Maximum or only inside the extended range; values
        /// outside the extended range are dropped.
        /// </summary>
        private static IEnumerable<Tick> GetTicks(RangeSettings trendChartSettings)
        {
            if (trendChartSettings.MajorIntervalSpacing == null)
            {
                yield break;
            }

            // Get precision of the major tick spacing
            var tickSpacing = decimal.Parse(trendChartSettings.MajorIntervalSpacing.ToString(), NumberStyles.Any);
            // The invariant culture puts '.' before the fraction, so the digits after it give the
            // spacing's decimal count: spacing 0.25 gives "0.25", formatString 2 and format "N2";
            // spacing 5 gives "N0".
            var formatArray = tickSpacing.ToString(CultureInfo.InvariantCulture).Split('.');
            var formatString = formatArray.Length > 1 ? formatArray[1].Length : 0;
            var format = "N" + formatString;

            // calc the spacing of minor ticks
            var minorTickSpacing = trendChartSettings.MajorIntervalSpacing.Value / trendChartSettings.NumOfMinorIntervals;

            // calc the number of major ticks
            var scaleRange = trendChartSettings.ExtendedMaximum - trendChartSettings.ExtendedMinimum;
            // Rounded up so the last major tick reaches or passes the extended maximum: range 0..9
            // with spacing 2.5 gives Ceiling(3.6) = 4, so i runs 0..4 and the tick at 10 is then
            // dropped as outside both ranges.
            var numOfMajorIntervals = (int)Math.Ceiling(scaleRange/trendChartSettings.MajorIntervalSpacing.Value);

            for (var i = 0; i <= numOfMajorIntervals; i++)
            {
                // Rounding to the spacing's decimal count keeps accumulated floating-point error
                // from pushing a tick just past an edge it should sit on.
                var majorTickValue = (float) Math.Round(trendChartSettings.ExtendedMinimum + i*trendChartSettings.MajorIntervalSpacing.Value, formatString);

                // create tick for the major ticks
                // We decide which range (normal or extended) is needed for the value independently to get exact values on the normal edges.
                if (majorTickValue <= trendChartSettings.Maximum && majorTickValue >= trendChartSettings.Minimum)
                {
                    yield return new Tick
                    {
                        Position = majorTickValue,
                        Label = majorTickValue.ToString(format, CultureInfo.CurrentUICulture),
                    };
                }
                else if (majorTickValue <= trendChartSettings.ExtendedMaximum && majorTickValue >= trendChartSettings.ExtendedMinimum)
                {
                    yield return new Tick
                    {
                        Position = majorTickValue,
                        Label = majorTickValue.ToString(format, CultureInfo.CurrentUICulture),
                        IsExtendedRange = true
                    };
                }

                // Minor ticks fill the gap after every major tick except the last: with
                // NumOfMinorIntervals 5 and spacing 2.5, minor spacing is 0.5, so major 0 is
                // followed by 0.5, 1, 1.5 and 2, and j = 5 is left to the next major tick.
                for (var j = 1;j < trendChartSettings.NumOfMinorIntervals && i != numOfMajorIntervals; j++)
                {
                    var minorTickValue = majorTickValue + j*minorTickSpacing;

                    // Same normal-then-extended range test as for major ticks, but minor ticks get
                    // only a position and no label.
                    if (minorTickValue <= trendChartSettings.Maximum && minorTickValue >= trendChartSettings.Minimum)
                    {
                        yield return new Tick
                        {
                            Position = minorTickValue,
                        };
                    }
                    else if (minorTickValue <= trendChartSettings.ExtendedMaximum && minorTickValue >= trendChartSettings.ExtendedMinimum)
                    {
                        yield return new Tick
                        {
                            Position = minorTickValue,
                            IsExtendedRange = true
                        };
                    }
                }
            }
        }

        #endregion
    }
}
