/*
 * Turns a GaugeControl's values into pixel geometry for a linear gauge. Every list and length is
 * computed on each read by ValueToWidth, which scales an offset from the gauge minimum to the
 * element width. The gauge is the data context. A change to Value notifies only the featured
 * length, and any other change notifies all properties. With no data context, the lists are empty
 * and the lengths and flags return defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Telsarel.Dtm.Common.Gui.Controls.Gauge;

namespace WpfGaugeControl
{
    public class LinearGraphGaugeViewModel : AttachedViewModelBase
    {
        /// <summary>
        /// Length of the filled bar from Minimum to Value. With Minimum -25, Maximum 25, width 200
        /// and Value 0, this gives 25/50*200 = 100.
        /// </summary>
        public double FeaturedMeasureLength
        {
            get
            {
                if (Gauge == null)
                {
                    return 0;
                }
                return ValueToWidth(Gauge.Value - Gauge.Minimum);
            }
        }

        public double GaugeMaximum
        {
            get
            {
                // The ±25 defaults apply only while there is no gauge.
                return Gauge?.Maximum ?? 25;
            }
        }

        public double GaugeMinimum
        {
            get
            {
                return Gauge?.Minimum ?? -25;
            }
        }

        /// <summary>
        /// Labels use the current culture. N0 shows whole numbers with group separators, and N1
        /// shows one decimal.
        /// </summary>
        public IEnumerable<Tick> MajorTicks
        {
            get
            {
                if (Gauge == null)
                {
                    yield break;
                }
                string format = "N0";
                // A span of 10 gives a spacing of 0.5, which needs one decimal to label.
                if (Gauge.Maximum - Gauge.Minimum < 20)
                {
                    format = "N1";
                }
                // The span is split into twenty steps rounded to two decimals, so a span of 50
                // gives 2.5 and 21 ticks. The rounded comparison keeps float drift from dropping
                // the tick at Maximum. A spacing that rounds to zero becomes 0.01, the smallest
                // step at that precision, so the loop still advances.
                double tickSpacing = Math.Round((Gauge.Maximum - Gauge.Minimum) / 20.0, 2);
                if (tickSpacing == 0)
                {
                    tickSpacing = 0.01;
                }
                for (double tick = Gauge.Minimum; Math.Round(tick, 2) <= Gauge.Maximum; tick += tickSpacing)
                {
                    yield return new Tick() { Position = ValueToWidth(tick - Gauge.Minimum), Label = tick.ToString(format) };
                }
            }
        }

        public bool MarkerVisibility
        {
            get
            {
                if (Gauge == null)
                {
                    return false;
                }
                return Gauge.MarkerVisibility;
            }
        }

        /// <summary>
        /// Positions for minor ticks at a hundredth of the span. Unlike the major ticks, the loop
        /// test is not rounded.
        /// </summary>
        public IEnumerable<double> MinorTicks
        {
            get
            {
                if (Gauge == null)
                {
                    yield break;
                }
                double tickSpacing = (Gauge.Maximum - Gauge.Minimum) / 100.0;
                for (double tick = Gauge.Minimum; tick <= Gauge.Maximum; tick += tickSpacing)
                {
                    yield return ValueToWidth(tick - Gauge.Minimum);
                }
            }
        }

        /// <summary>
        /// Lays the qualitative ranges end to end in list order. Each width runs from the previous
        /// range's Maximum, or from the gauge Minimum for the first, to the range's own Maximum.
        /// With Minimum -25, Maximum 25, width 200 and maxima -5, 10, 25, the widths are 80, 60 and
        /// 60. Minimum and Maximum are copied for labels but do not size the bar.
        /// </summary>
        public IEnumerable<RangeItem> Ranges
        {
            get
            {
                if (Gauge == null)
                {
                    yield break;
                }

                for (int i = 0; i < Gauge.QualitativeRange.Count; i++)
                {
                    var locMaxMargin = new Thickness(0, 0, 0, 0);
                    var locMinMargin = new Thickness(0, 0, 0, 0);

                    var range = Gauge.QualitativeRange[i];
                    if (i == 0)
                    {
                        var margin = ValueToWidth(range.Maximum - Gauge.Minimum);
                        // The max label sits at the right edge of the segment, because its left
                        // margin equals the segment width.
                        locMaxMargin.Left = margin;

                        yield return new RangeItem()
                        {
                            Color = range.Color,
                            Width = ValueToWidth(range.Maximum - Gauge.Minimum),
                            MaxLabelMargin = locMaxMargin,
                            MinLabelMargin = locMinMargin,
                            Minimum = range.Minimum,
                            Maximum = range.Maximum
                        };
                    }
                    else
                    {
                        var previousRange = Gauge.QualitativeRange[i - 1];
                        var margin = ValueToWidth(range.Maximum - previousRange.Maximum);

                        locMinMargin.Left = locMaxMargin.Left;
                        locMaxMargin.Left = margin;
                        yield return new RangeItem()
                        {
                            Color = range.Color,
                            Width = ValueToWidth(range.Maximum - previousRange.Maximum),
                            MaxLabelMargin = locMaxMargin,
                            MinLabelMargin = locMinMargin,
                            Maximum = range.Maximum,
                            Minimum = range.Minimum
                        };
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws if the data context is set to anything other than a GaugeControl.
        /// </summary>
        private GaugeControl Gauge
        {
            get
            {
                if (DataContext == null)
                {
                    return null;
                }
                return (GaugeControl)DataContext;
            }
        }

        /// <summary>
        /// Pixel offset of a value from the gauge minimum. It reads Gauge without a null check, so
        /// it needs a data context.
        /// </summary>
        public double FeaturedMeasureLengthRange(double rangeMinimum)
        {
            return ValueToWidth(rangeMinimum - Gauge.Minimum);
        }

        /// <summary>
        /// An empty property name tells WPF bindings that every property changed, so ticks, ranges
        /// and limits are all re-read.
        /// </summary>
        protected override void AdaptedDataContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(GaugeControl.Value))
            {
                OnPropertyChanged(nameof(FeaturedMeasureLength));
                return;
            }
            OnPropertyChanged("");
        }

        /// <summary>
        /// Converts an offset in gauge units into pixels: offset / (Maximum - Minimum) *
        /// ElementWidth.
        /// </summary>
        private double ValueToWidth(double value)
        {
            double interval = Gauge.Maximum - Gauge.Minimum;

            return (value / interval * ElementWidth);
        }
    }
}
