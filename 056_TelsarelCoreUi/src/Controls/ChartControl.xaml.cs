/*
 * Keeps the chart's y axis in step with the YAxisSettings dependency property. On each change, the
 * callback clears the custom axis labels, sets the whole range to the extended minimum and
 * maximum, and adds one label for each labelled tick that GetTicks produces. GetTicks steps upward
 * from the extended minimum by the major spacing and lazily yields labelled major ticks with
 * unlabelled minor ticks between them. Ticks inside the extended range but outside Minimum to
 * Maximum are flagged as IsExtendedRange.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Charts;
using Unme.Common;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Ui.Controls
{
    /// <summary>
    /// Interaction logic for ChartControl.xaml
    /// </summary>
    public partial class ChartControl
    {
        /// <summary>
        /// Dependency Property for the <see cref="RangeSettings"/> object that defines the y Axis Range of the trend chart
        /// </summary>
        public static readonly DependencyProperty YAxisSettingsProperty = DependencyProperty.Register(
            "YAxisSettings", typeof(RangeSettings), typeof(ChartControl),
            new FrameworkPropertyMetadata(default(RangeSettings), PropertyChangedCallback));

        /// <summary>
        /// ChartControl default constructor
        /// </summary>
        public ChartControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dependency Property for the <see cref="RangeSettings"/> object that defines the y Axis Range of the trend chart
        /// </summary>
        public RangeSettings YAxisSettings
        {
            get { return (RangeSettings)GetValue(YAxisSettingsProperty); }
            set { SetValue(YAxisSettingsProperty, value); }
        }

        /// <summary>
        /// The callback that is called whenever a property in the element register by the Dependency Property is changed.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (dependencyPropertyChangedEventArgs.Property == YAxisSettingsProperty)
            {
                ChartControl trendChart = (ChartControl)dependencyObject;
                if (trendChart.YAxisSettings == null)
                {
                    // A null setting only removes the labels and leaves the axis range as it was.
                    trendChart.Diagram.AxisY.CustomLabels.Clear();
                    return;
                }
                // ToList runs the lazy GetTicks to completion before anything is cleared, so a
                // parse failure there leaves the existing labels and range untouched.
                List<Tick> ticks = GetTicks(trendChart.YAxisSettings).ToList();
                trendChart.Diagram.AxisY.CustomLabels.Clear();
                trendChart.Diagram.AxisY.WholeRange.SetMinMaxValues(trendChart.YAxisSettings.ExtendedMinimum, trendChart.YAxisSettings.ExtendedMaximum);
                foreach (Tick tick in ticks)
                {
                    // Minor ticks carry no label and are skipped, so only major ticks,
                    // extended-range ones included, become axis labels.
                    if (!StringUtility.IsNullOrEmpty(tick.Label))
                    {
                        trendChart.Diagram.AxisY.CustomLabels.Add(new CustomAxisLabel
                        {
                            Content = tick.Label,
                            Value = tick.Position
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Method for generate the major and minor ticks in the <see cref="RangeSettings"/>
        /// </summary>
        private static IEnumerable<Tick> GetTicks(RangeSettings trendChartSettings)
        {
            if (trendChartSettings.MajorIntervalSpacing == null)
            {
                // Without a major spacing no ticks are produced, so the caller sets the range but
                // adds no labels.
                yield break;
            }
            // The decimals of the spacing set the label precision: 0.25 becomes "0.25", which
            // splits into "0" and "25", giving format N2, while a spacing of 5 has no '.' and
            // gives N0.
            decimal majorTickSpacingValue = decimal.Parse(trendChartSettings.MajorIntervalSpacing.ToString(), NumberStyles.Any);
            string[] majorTickSpacingValueReversed = majorTickSpacingValue.ToString(CultureInfo.InvariantCulture).Split('.');
            int formatString = majorTickSpacingValueReversed.Length > 1 ? majorTickSpacingValueReversed[1].Length : 0;
            string format = $"N{formatString}";
            float minorTickSpacing = (float)trendChartSettings.MajorIntervalSpacing / trendChartSettings.NumOfMinorIntervals;
            float rangeSpread = trendChartSettings.ExtendedMaximum - trendChartSettings.ExtendedMinimum;
            // Ceiling makes the loop reach or pass the extended maximum: an extended range of 0 to
            // 1.1 with spacing 0.25 gives 4.4, so 5 intervals, and i runs 0 to 5. The last value,
            // 1.25, lies above the extended maximum and is dropped by the range checks.
            int numOfMajorIntervals = (int)Math.Ceiling(rangeSpread / (float)trendChartSettings.MajorIntervalSpacing);
            for (int i = 0; i <= numOfMajorIntervals; i++)
            {
                // Rounding to the label precision removes float drift from repeated
                // multiplication, so range comparisons and labels see values like 0.75 rather than
                // 0.7500001.
                float majorTickValue = (float)Math.Round(trendChartSettings.ExtendedMinimum + (i * (float)trendChartSettings.MajorIntervalSpacing), formatString);
                // The core range is tested first; only values outside it but within the extended
                // range are yielded as extended ticks.
                if (majorTickValue <= trendChartSettings.Maximum && majorTickValue >= trendChartSettings.Minimum)
                {
                    yield return new Tick
                    {
                        Position = majorTickValue,
                        Label = majorTickValue.ToString(format, CultureInfo.CurrentUICulture)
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
                // Minor ticks use j from 1 to NumOfMinorIntervals - 1, so 5 minor intervals of
                // 0.05 after major 0.25 give 0.30, 0.35, 0.40 and 0.45. No minor ticks follow the
                // last major tick.
                for (int j = 1; j < trendChartSettings.NumOfMinorIntervals && i != numOfMajorIntervals; j++)
                {
                    // Minor values are offset from the rounded major value but are not rounded
                    // themselves.
                    float minorTickValue = majorTickValue + (j * minorTickSpacing);
                    if (minorTickValue <= trendChartSettings.Maximum && minorTickValue >= trendChartSettings.Minimum)
                    {
                        yield return new Tick
                        {
                            Position = minorTickValue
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
    }
}
