/*
 * Draws a DevExpress linear gauge whose scale carries tick labels, coloured range bars with region
 * titles, and coloured markers, each rebuilt from a dependency property. Assigning Settings
 * regenerates the custom labels from GetTicks. Assigning Value recomputes MarkerVisibility and the
 * formatted StringValue, two plain properties announced through PropertyChanged. Assigning Ranges
 * or Markers replaces the matching MainScale collections. The callbacks fire only when the
 * property itself is assigned a different value, so changing a Ranges, Markers or Settings object
 * in place leaves the scale as it is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Gauges;
using Telsarel.Core.Ui;

namespace Telsarel.Core.Ui.Controls
{
    /// <summary>
    /// Interaction logic for LinearRangeGauge.xaml
    /// </summary>
    public partial class LinearRangeGauge : UserControl, INotifyPropertyChanged
    {
        private bool _markerVisible = true;
        private string _stringValue;

        /// <summary>
        /// Value and Settings share one callback, which tells them apart by the Property in the
        /// event args. Because the default is 0f, assigning 0 to a new gauge raises no callback,
        /// and MarkerVisibility and StringValue keep their initial values.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
            typeof(float), typeof(LinearRangeGauge), new PropertyMetadata(0f, PropertyChangedCallback));

        public static readonly DependencyProperty SettingsProperty =
            DependencyProperty.Register("Settings", typeof(RangeSettings), typeof(LinearRangeGauge),
                new FrameworkPropertyMetadata(null, PropertyChangedCallback));

        public static readonly DependencyProperty RangesProperty =
            DependencyProperty.Register("Ranges", typeof(QualitativeRanges), typeof(LinearRangeGauge),
                new FrameworkPropertyMetadata(null, QualitativeRangesChangedCallback));

        public static readonly DependencyProperty MarkersProperty =
            DependencyProperty.Register("Markers", typeof(QualitativeMarkers), typeof(LinearRangeGauge),
                new FrameworkPropertyMetadata(null, QualitativeMarkersChangedCallback));

        public LinearRangeGauge()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is not a dependency property. Only the Value callback sets it, and the setter
        /// raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public bool MarkerVisibility
        {
            get { return _markerVisible; }
            set
            {
                _markerVisible = value;
                OnPropertyChanged("MarkerVisibility");
            }
        }

        /// <summary>
        ///     Rebuilds the qualitative markers on the scale when the Markers property changes.
        /// </summary>
        private static void QualitativeMarkersChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var gauge = (LinearRangeGauge) dependencyObject;
            var markers = gauge.MainScale.Markers;
            // Walks backwards from the last index down to 1, so a removal never shifts an index
            // still to be visited, and the marker at index 0 is kept. With four markers, indexes
            // 3, 2 and 1 are removed.
            for (var i = markers.Count - 1; i > 0; i--)
            {
                markers.RemoveAt(i);
            }

            // Invisible qualitative markers get nothing on the scale. Each visible one sits at its
            // Value, drawn through the HysteresisMarkerTemplate resource with a brush of its
            // Color.
            foreach (var marker in gauge.Markers.QualitativeMarkerList.Where(m => m.IsVisible))
            {
                var bar = gauge.MainScale.Markers;
                bar.Add(new LinearScaleMarker
                {
                    Value = marker.Value,
                    Options = new LinearScaleMarkerOptions {Offset = 0},
                    Presentation = new HysteresisMarkerPresentation(new SolidColorBrush(marker.Color))
                    {
                        MarkerTemplate = (ControlTemplate) gauge.Resources["HysteresisMarkerTemplate"]
                    }
                }
                    );
            }
        }

        private static void PropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Any exception from either branch is caught and dropped, so whatever the branch had
            // already changed stays on the gauge.
            try
            {
                var gauge = (LinearRangeGauge) dependencyObject;
                if (dependencyPropertyChangedEventArgs.Property == SettingsProperty)
                {
                    // ToList runs the lazy iterator to the end before Clear, so an exception
                    // inside GetTicks leaves the old labels in place.
                    var ticks = GetTicks(gauge.Settings).ToList();

                    gauge.MainScale.CustomLabels.Clear();

                    foreach (var tick in ticks)
                    {
                        // The Tick object itself is the label content, rendered by
                        // TickDataTemplate at the tick's Position. Minor ticks carry no Label
                        // text.
                        gauge.MainScale.CustomLabels.Add(new ScaleCustomLabel
                        {
                            Content = tick,
                            Value = tick.Position,
                            Offset = 0,
                            RenderTransformOrigin = new Point(.5, .5),
                            ContentTemplate = (DataTemplate) gauge.Resources["TickDataTemplate"]
                        }
                            );
                    }
                }
                else if (dependencyPropertyChangedEventArgs.Property == ValueProperty)
                {
                    // Only a Value change re-evaluates these two properties. Assigning Settings
                    // afterwards refreshes neither until Value changes again.
                    if (gauge.Settings != null)
                    {
                        // The bounds are inclusive and use the extended limits, not Minimum and
                        // Maximum. With ExtendedMinimum 0 and ExtendedMaximum 10, a Value of 10
                        // shows the marker and 10.1 hides it.
                        if (gauge.Value >= gauge.Settings.ExtendedMinimum &&
                            gauge.Value <= gauge.Settings.ExtendedMaximum)
                        {
                            gauge.MarkerVisibility = true;
                        }
                        else
                        {
                            gauge.MarkerVisibility = false;
                        }

                        // DisplayFormat supplies the decimal count for the N format. With
                        // DisplayFormat 2 and Value 3.14159 the format is N2, which an English UI
                        // culture renders as 3.14.
                        gauge.StringValue = gauge.Value.ToString("N" + gauge.Settings.DisplayFormat,
                            CultureInfo.CurrentUICulture);
                    }
                    else
                    {
                        gauge.MarkerVisibility = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     Callback that defines the logic for setting the Ranges on the Gauge when the Dependency Property is changed.
        /// </summary>
        private static void QualitativeRangesChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var gauge = (LinearRangeGauge) dependencyObject;
            // Clearing both collections first makes each assignment replace, rather than add to,
            // the earlier bars and titles.
            gauge.MainScale.RangeBars.Clear();
            gauge.MainScale.CustomElements.Clear();
            //bar charts
            foreach (var range in gauge.Ranges.QualitativeRangesList.Where(range => range.IsVisible))
            {
                var bar = gauge.MainScale.RangeBars;
                // The bar spans from the range's Minimum to its Maximum. An inactive range keeps
                // its place but is painted light gray instead of its Color.
                bar.Add(new LinearScaleRangeBar
                {
                    AnchorValue = range.Minimum,
                    Value = range.Maximum,
                    Presentation = new DefaultLinearScaleRangeBarPresentation
                    {
                        Fill =
                            range.IsActive ? new SolidColorBrush(range.Color) : new SolidColorBrush(Colors.LightGray)
                    },
                    Options = new LinearScaleRangeBarOptions {Offset = 0}
                }
                    );
                // The title sits at the range's Maximum when RegionName is exactly H, and at its
                // Minimum for every other name.
                gauge.MainScale.CustomElements.Add(new ScaleCustomLabel
                {
                    //Titles for range
                    Content = range.RegionName,
                    Value = (range.RegionName == "H" ? range.Maximum : range.Minimum),
                    Offset = 5,
                });
            }
        }

        /// <summary>
        /// Yields major ticks from ExtendedMinimum upward, one per MajorIntervalSpacing, with
        /// unlabelled minor ticks between them. A tick outside Minimum..Maximum but inside the
        /// extended limits is flagged IsExtendedRange, and any other tick is dropped. Example:
        /// ExtendedMinimum 0, ExtendedMaximum 10, Minimum 2, Maximum 8, spacing 2.5 and 5 minor
        /// intervals give majors 0, 2.5, 5, 7.5 and 10, with 0 and 10 extended, and minors every
        /// 0.5. Of the minors, 0.5 to 1.5 and 8.5 to 9.5 are extended.
        /// </summary>
        private static IEnumerable<Tick> GetTicks(RangeSettings gaugeSettings)
        {
            if (!gaugeSettings.MajorIntervalSpacing.HasValue)
            {
                yield break;
            }

            // Counts the spacing's decimal places, which set both the label format and the
            // rounding below. A spacing of 0.25 splits into 0 and 25 and gives N2, while a spacing
            // of 5 has no fraction and gives N0.
            var numberOfDecimalForDisplay =
                decimal.Parse(gaugeSettings.MajorIntervalSpacing.ToString(), NumberStyles.Any);
            var decomposed = numberOfDecimalForDisplay.ToString(CultureInfo.InvariantCulture).Split('.');
            var formatString = decomposed.Length > 1 ? decomposed[1].Length : 0;
            var format = "N" + formatString;

            var minorTickSpacing = gaugeSettings.MajorIntervalSpacing.Value/gaugeSettings.NumOfMinorIntervals;

            var fullScale = (float) gaugeSettings.ExtendedMaximum - (float) gaugeSettings.ExtendedMinimum;
            // Rounding up lets the last major reach or pass ExtendedMaximum. A span of 11 with
            // spacing 5 gives 3 intervals and majors 0, 5, 10 and 15, and the range checks below
            // then drop 15.
            var numOfMajorIntervals = (int) Math.Ceiling(fullScale/gaugeSettings.MajorIntervalSpacing.Value);

            for (var i = 0; i <= numOfMajorIntervals; i++)
            {
                // Rounding to the spacing's decimal places removes floating-point drift from the
                // multiplication, so 3 × 0.1 compares as 0.3 against the inclusive bounds.
                var majorTickValue = (float) Math.Round(
                    ((float) gaugeSettings.ExtendedMinimum + (i*gaugeSettings.MajorIntervalSpacing.Value)),
                    formatString);

                if (majorTickValue <= gaugeSettings.Maximum && majorTickValue >= gaugeSettings.Minimum)
                {
                    yield return new Tick
                    {
                        Position = majorTickValue,
                        Label = majorTickValue.ToString(format, CultureInfo.CurrentUICulture)
                    };
                }
                else if (majorTickValue <= gaugeSettings.ExtendedMaximum &&
                         majorTickValue >= gaugeSettings.ExtendedMinimum)
                {
                    yield return new Tick
                    {
                        Position = majorTickValue,
                        Label = majorTickValue.ToString(format, CultureInfo.CurrentUICulture),
                        IsExtendedRange = true
                    };
                }

                // Minor ticks fill the gap after each major except the last, so none are made past
                // the final major. j starts at 1 because j = 0 would repeat the major itself.
                for (var j = 1; (j < gaugeSettings.NumOfMinorIntervals) && (i != numOfMajorIntervals); j++)
                {
                    var minorTickValue = majorTickValue + (j*minorTickSpacing);
                    if (minorTickValue <= gaugeSettings.Maximum && minorTickValue >= gaugeSettings.Minimum)
                    {
                        yield return new Tick {Position = minorTickValue};
                    }
                    else if (minorTickValue <= gaugeSettings.ExtendedMaximum &&
                             minorTickValue >= gaugeSettings.ExtendedMinimum)
                    {
                        yield return new Tick {Position = minorTickValue, IsExtendedRange = true};
                    }
                }
            }
        }

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        public float Value
        {
            get { return (float) GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public RangeSettings Settings
        {
            get { return (RangeSettings) GetValue(SettingsProperty); }
            set { SetValue(SettingsProperty, value); }
        }

        public QualitativeRanges Ranges
        {
            get { return (QualitativeRanges) GetValue(RangesProperty); }
            set { SetValue(RangesProperty, value); }
        }

        public QualitativeMarkers Markers
        {
            get { return (QualitativeMarkers) GetValue(MarkersProperty); }
            set { SetValue(MarkersProperty, value); }
        }

        public string StringValue
        {
            get { return _stringValue; }
            set
            {
                _stringValue = value;
                OnPropertyChanged("StringValue");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// Carries the brush built from a qualitative marker's Color. The marker callback pairs it with
    /// the HysteresisMarkerTemplate resource.
    /// </summary>
    public class HysteresisMarkerPresentation : CustomLinearScaleMarkerPresentation
    {
        public HysteresisMarkerPresentation(Brush fill)
        {
            Fill = fill;
        }

        public Brush Fill { get; set; }
    }
}
