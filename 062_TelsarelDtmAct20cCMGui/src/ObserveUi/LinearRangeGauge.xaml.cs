/*
 * Builds the tick labels, coloured range bars and hysteresis markers of a DevExpress linear gauge
 * scale from three dependency properties. Setting Settings runs GetTicks, which yields evenly
 * spaced labelled ticks from Minimum to Maximum plus extra ticks out to the extended limits, and
 * each tick becomes a custom label. Setting Ranges replaces all range bars with one bar per
 * visible range. Setting Markers replaces every scale marker after the first with one per visible
 * marker. These callbacks run only when a property is given a new object, so changes made inside
 * an existing settings, ranges or markers object are not redrawn here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Gauges;
using Telsarel.Dtm.Common.Gui.Controls.Gauge;

namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
    /// <summary>
    /// Interaction logic for LinearRangeGauge.xaml
    /// </summary>
    public partial class LinearRangeGauge
    {
        public LinearRangeGauge()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Plain flag with a default of false and no change callback, so setting it does not touch
        /// the scale from this code.
        /// </summary>
        public static readonly DependencyProperty MarkerVisibilityProperty =
            DependencyProperty.Register("MarkerVisibility", typeof(bool), typeof(LinearRangeGauge),
                new PropertyMetadata(false));

        public bool MarkerVisibility
        {
            get { return (bool)GetValue(MarkerVisibilityProperty); }
            set { SetValue(MarkerVisibilityProperty, value); }
        }

        /// <summary>
        /// Defaults to 0 and has no callback here.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(LinearRangeGauge), new PropertyMetadata(0d));


        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Changing this runs PropertyChangedCallback, which rebuilds the scale's custom labels
        /// from GetTicks.
        /// </summary>
        public static readonly DependencyProperty SettingsProperty =
            DependencyProperty.Register("Settings", typeof(GaugeSettings), typeof(LinearRangeGauge),
                new FrameworkPropertyMetadata(null, PropertyChangedCallback));


        public GaugeSettings Settings
        {
            get { return (GaugeSettings)GetValue(SettingsProperty); }
            set { SetValue(SettingsProperty, value); }
        }

        /// <summary>
        /// Changing this runs QualitativeRangesChangedCallback, which replaces the range bars.
        /// </summary>
        public static readonly DependencyProperty RangesProperty =
            DependencyProperty.Register("Ranges", typeof(QualitativeRanges), typeof(LinearRangeGauge),
                new FrameworkPropertyMetadata(null, QualitativeRangesChangedCallback));

        public QualitativeRanges Ranges
        {
            get { return (QualitativeRanges)GetValue(RangesProperty); }
            set { SetValue(RangesProperty, value); }
        }

        private static void QualitativeMarkersChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var gauge = (LinearRangeGauge)dependencyObject;
            LinearScaleMarkerCollection markers = gauge.MainScale.Markers;
            // Everything from index 1 on is removed and the marker at index 0 is kept, so each
            // change replaces the earlier set of markers instead of adding to it.
            while (markers.Count > 1)
            {
                markers.RemoveAt(1);
            }
            // Hidden markers get no scale marker at all. Visible ones are drawn with the
            // HysteresisMarkerTemplate resource, in the marker's own colour and with zero offset.
            foreach (QualitativeMarker marker in gauge.Markers.Where(m => m.IsVisible))
            {
                markers.Add(new LinearScaleMarker
                {
                    Value = marker.Value,
                    Options = new LinearScaleMarkerOptions
                    {
                        Offset = 0
                    },
                    Presentation = new HysteresisMarkerPresentation(new SolidColorBrush((Color)marker.Color))
                    {
                        MarkerTemplate =
                            (System.Windows.Controls.ControlTemplate)gauge.Resources["HysteresisMarkerTemplate"]
                    }
                });
            }
        }


        public static readonly DependencyProperty MarkersProperty =
            DependencyProperty.Register("Markers", typeof(QualitativeMarkers), typeof(LinearRangeGauge),
                new FrameworkPropertyMetadata(null, QualitativeMarkersChangedCallback));

        public QualitativeMarkers Markers
        {
            get { return (QualitativeMarkers)GetValue(MarkersProperty); }
            set { SetValue(MarkersProperty, value); }
        }

        /// <summary>
        /// Runs when Settings changes and turns each tick into a ScaleCustomLabel that shows the
        /// tick through TickDataTemplate.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var gauge = (LinearRangeGauge)dependencyObject;
            // All ticks are worked out before the old labels are cleared. Null Settings give no
            // ticks.
            var ticks = GetTicks(gauge.Settings).ToList();
            gauge.MainScale.CustomLabels.Clear();
            foreach (Tick tick in ticks)
            {
                gauge.MainScale.CustomLabels.Add(new ScaleCustomLabel()
                {
                    Content = tick,
                    Value = tick.Position,
                    Offset = 0,
                    RenderTransformOrigin = new Point(0.5, 0.5),
                    ContentTemplate = (System.Windows.DataTemplate)gauge.Resources["TickDataTemplate"]
                });
            }
        }

        /// <summary>
        /// Runs when Ranges changes and rebuilds every range bar, so bars left from the earlier
        /// Ranges object disappear.
        /// </summary>
        private static void QualitativeRangesChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var gauge = (LinearRangeGauge)dependencyObject;
            // first remove all ranges
            gauge.MainScale.RangeBars.Clear();

            // Each visible range becomes a bar from Minimum to Maximum. An inactive range is still
            // drawn, but in light gray rather than its own colour.
            foreach (QualitativeRange range in gauge.Ranges.Where(range => range.IsVisible))
            {
                // add ranges
                gauge.MainScale.RangeBars.Add(new LinearScaleRangeBar()
                {
                    AnchorValue = range.Minimum,
                    Value = range.Maximum,
                    Presentation = new DefaultLinearScaleRangeBarPresentation
                    {
                        Fill = range.IsActive ? new SolidColorBrush((Color)range.Color) : new SolidColorBrush(Colors.LightGray)
                    },
                    Options = new LinearScaleRangeBarOptions
                    {
                        Offset = 0
                    }
                });
            }
        }

        /// <summary>
        /// Yields the main ticks first, then the ticks below Minimum, then the ticks above Maximum.
        /// Every tick sits a whole number of spacings away from Minimum or Maximum.
        /// </summary>
        private static IEnumerable<Tick> GetTicks(GaugeSettings gaugeSettings)
        {
            // Without settings, with no interval, or with a zero-width scale, nothing is yielded;
            // the zero-width check also keeps the spacing from being 0.
            if (gaugeSettings == null || gaugeSettings.MajorIntervals < 1 || gaugeSettings.Minimum == gaugeSettings.Maximum)
            {
                yield break;
            }

            // "N0" rounds to a whole number with group separators in the current culture, so a
            // tick at 12.5 is labelled as a whole number.
            String format = "N0";
            // Example: Minimum 0, Maximum 100 and MajorIntervals 4 give a spacing of 25, so the
            // main ticks are 0, 25, 50, 75 and then 100.
            double majorTickSpacing = (gaugeSettings.Maximum - gaugeSettings.Minimum) / gaugeSettings.MajorIntervals;

            // all ticks from minimum until maximum
            for (var i = 0; i < gaugeSettings.MajorIntervals; i++)
            {
                double position = gaugeSettings.Minimum + i * majorTickSpacing;

                yield return new Tick
                {
                    Position = position,
                    Label = position.ToString(format)
                };
            }
            // Maximum is yielded on its own, not as Minimum plus MajorIntervals times the spacing.
            yield return new Tick
            {
                Position = gaugeSettings.Maximum,
                Label = gaugeSettings.Maximum.ToString(format)
            };

            // extended ticks from minimum until extendedMinimum
            for (var tick = gaugeSettings.Minimum; tick >= gaugeSettings.ExtendedMinimum; tick -= majorTickSpacing)
            {
                // Each pass yields the tick one spacing below the loop variable. Example: Minimum
                // 0, ExtendedMinimum -50 and spacing 25 yield -25 and -50, then stop at -75.
                double labelTick;

                labelTick = tick - majorTickSpacing;
                // A tick past ExtendedMinimum is dropped, so an extended minimum that is not a
                // whole number of spacings away gets no label at its own value.
                if (labelTick >= gaugeSettings.ExtendedMinimum)
                {
                    yield return new Tick
                    {
                        Position = labelTick,
                        Label = labelTick.ToString(format),
                        IsExtendedRange = true
                    };
                }
            }

            // extended ticks from maximum until extendedMaximum
            for (var tick = gaugeSettings.Maximum; tick <= gaugeSettings.ExtendedMaximum; tick += majorTickSpacing)
            {
                // Mirrors the lower loop upward. Example: Maximum 100, ExtendedMaximum 150 and
                // spacing 25 yield 125 and 150.
                double labelTick;
                labelTick = tick + majorTickSpacing;
                // When ExtendedMaximum does not exceed Maximum, this never holds and no upper
                // extended ticks are yielded.
                if (labelTick <= gaugeSettings.ExtendedMaximum)
                {
                    yield return new Tick
                    {
                        Position = labelTick,
                        Label = labelTick.ToString(format),
                        IsExtendedRange = true
                    };
                }
            }
        }
    }
}
