/*
 * Draws a linear gauge on a DevExpress scale named MainScale. Four dependency properties carry the
 * value, the range settings, the coloured regions and the hysteresis markers, and each change
 * callback rebuilds the matching scale collections. A Settings change regenerates the tick labels
 * from GetTicks. A Value or Settings change recomputes MarkerVisibility and the formatted
 * StringValue, which are raised through INotifyPropertyChanged for binding. The properties can be
 * set in any order, but the value text is only produced once Settings is non-null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Gauges;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
	/// <summary>
	/// Customized LinearRangeGauge - based on DevExpress LinearGauge
	/// </summary>
	public partial class LinearRangeGauge : UserControl, INotifyPropertyChanged
	{
		#region DependencyProperties

		/// <summary>
		/// Defaults to 0 and shares PropertyChangedCallback with Settings, so a new value refreshes
		/// MarkerVisibility and StringValue against the current Settings.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value),
			typeof(float), typeof(LinearRangeGauge), new PropertyMetadata(0f, PropertyChangedCallback));

		/// <summary>
		/// Shares the same callback; a change also rebuilds the tick labels before the value
		/// display is refreshed.
		/// </summary>
		public static readonly DependencyProperty SettingsProperty = DependencyProperty.Register(nameof(Settings),
			typeof(RangeSettings), typeof(LinearRangeGauge),
			new FrameworkPropertyMetadata(null, PropertyChangedCallback));

        /// <summary>
        /// Has its own callback, which clears and refills the scale's range bars and region labels
        /// from the visible entries.
        /// </summary>
        public static readonly DependencyProperty RangesProperty = DependencyProperty.Register(nameof(Ranges),
            typeof(QualitativeRanges), typeof(LinearRangeGauge),
            new FrameworkPropertyMetadata(null, QualitativeRangesChangedCallback));

        /// <summary>
        /// Has its own callback, which replaces every scale marker after the first with one marker
        /// per visible entry.
        /// </summary>
        public static readonly DependencyProperty MarkersProperty = DependencyProperty.Register(nameof(Markers),
            typeof(QualitativeMarkers), typeof(LinearRangeGauge),
            new FrameworkPropertyMetadata(null, QualitativeMarkersChangedCallback));
        
        #endregion

        #region Fields

        private string _stringValue;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new LinearRangeGauge
        /// </summary>
        public LinearRangeGauge()
        {
            // The callbacks expect MainScale and the resources they look up by key to exist once
            // this has run.
            this.InitializeComponent();
        }

	    /// <summary>
	    /// Starts true and is switched by PropertyChangedCallback: it is true only while Value lies
	    /// inside the extended range of a non-null Settings.
	    /// </summary>
	    private bool _markerVisible = true;

	    /// <summary>
	    /// Gets or sets the marker visibility.
	    /// </summary>
	    /// <value>The marker visibility.</value>
	    public bool MarkerVisibility
	    {
	        get { return _markerVisible; }
	        // Raises PropertyChanged on every assignment, even when the value is unchanged.
	        set  { _markerVisible = value; OnPropertyChanged(nameof(MarkerVisibility)); }
	    }

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public float Value
		{
			get => (float) GetValue(ValueProperty);
			set => SetValue(ValueProperty, value);
		}
	   
		/// <summary>
		/// Gets or sets the settings.
		/// </summary>
		/// <value>The settings.</value>
        public RangeSettings Settings
		{
			get => (RangeSettings) GetValue(SettingsProperty);
		    set => SetValue(SettingsProperty, value);
		}

        /// <summary>
        /// Gets or sets the ranges.
        /// </summary>
        /// <value>The ranges.</value>
        public QualitativeRanges Ranges
        {
            get => (QualitativeRanges)GetValue(RangesProperty);
            set => SetValue(RangesProperty, value);
        }

        /// <summary>
        /// Gets or sets the markers.
        /// </summary>
        /// <value>The markers.</value>
        public QualitativeMarkers Markers
        {
            get => (QualitativeMarkers)GetValue(MarkersProperty);
            set => SetValue(MarkersProperty, value);
        }

        #endregion

        #region QualitativeMarkersChangedCallback

        /// <summary>
        /// Qualitatives the markers changed callback.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="dependencyPropertyChangedEventArgs">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void QualitativeMarkersChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var instance = (LinearRangeGauge)dependencyObject;

            var markers = instance.MainScale.Markers;
            while (markers.Count > 1)
            {
                // The first marker in MainScale.Markers is kept; removing index 1 until one
                // remains drops all markers added by earlier runs.
                markers.RemoveAt(1);
            }

            // Markers must be non-null here, since Where is called on it directly; hidden entries
            // are skipped rather than added as invisible markers.
            foreach (var m in instance.Markers.Where(m => m.IsVisible))
            {
                // Each marker sits at the entry's Value with zero offset and is drawn by the
                // HysteresisMarkerTemplate resource, with the entry's colour passed in as the Fill
                // brush.
                var newMarker = new LinearScaleMarker
                {
                    Value = m.Value,
                    Options = new LinearScaleMarkerOptions { Offset = 0 },
                    Presentation = new HysteresisMarkerPresentation(new SolidColorBrush(m.Color))
                    {
                        MarkerTemplate = (ControlTemplate)instance.Resources["HysteresisMarkerTemplate"],
                    }
                };

                markers.Add(newMarker);
            }
        }

        #endregion

        #region PropertyChangedCallback

        /// <summary>
        /// Properties the changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="dependencyPropertyChangedEventArgs">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void PropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Any exception in these steps is caught and ignored, leaving labels, MarkerVisibility
            // and StringValue as far as they had been updated.
            try
            {
                var instance = (LinearRangeGauge)dependencyObject;

                if (dependencyPropertyChangedEventArgs.Property == SettingsProperty)
                {
                    // check for "regular" range
                    var ticks = GetTicks(instance.Settings).ToList();

                    // ToList above enumerates all ticks before the old labels are cleared, so an
                    // exception from GetTicks leaves the previous labels in place.
                    instance.MainScale.CustomLabels.Clear();

                    foreach (var tick in ticks)
                    {
                        // The label's content is the Tick object itself, rendered by the
                        // TickDataTemplate resource, with its render transform origin at its
                        // centre.
                        var newCustomLabel = new ScaleCustomLabel
                        {
                            Content = tick,
                            Value = tick.Position,
                            Offset = 0,
                            RenderTransformOrigin = new Point(0.5,0.5),                            
                            ContentTemplate = (DataTemplate)instance.Resources["TickDataTemplate"], 
                        };
                        instance.MainScale.CustomLabels.Add(newCustomLabel);
                    }
                }
                // Runs for both properties, so a Settings change also re-evaluates the value
                // display against the new range.
                if (dependencyPropertyChangedEventArgs.Property == ValueProperty || dependencyPropertyChangedEventArgs.Property == SettingsProperty)
                {
                    if (instance.Settings != null)
                    {
	                    // The bounds are inclusive; with an extended range of -20 to 120, a value
	                    // of 120 shows the marker and 130 hides it.
	                    if (instance.Value >= instance.Settings.ExtendedMinimum &&
	                        instance.Value <= instance.Settings.ExtendedMaximum)
	                    {
	                        instance.MarkerVisibility = true;
	                    }
	                    else
	                    {
	                        instance.MarkerVisibility = false;
	                    }
                        
	                    // The N format with DisplayFormat decimals adds group separators in the UI
	                    // culture; for example, 1234.5 with DisplayFormat 1 gives 1,234.5 under an
	                    // English (US) culture.
	                    instance.StringValue = instance.Value.ToString($"N{instance.Settings.DisplayFormat}", CultureInfo.CurrentUICulture);
	                }
	                else
	                {
	                    // With no Settings there is no range to test against, so the marker is
	                    // hidden and StringValue keeps its previous text.
	                    instance.MarkerVisibility = false;
	                }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region QualitativeRangesChangedCallback

        /// <summary>
        /// Qualitatives the ranges changed callback.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="dependencyPropertyChangedEventArgs">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void QualitativeRangesChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var instance = (LinearRangeGauge)dependencyObject;

            // Both collections are cleared in full, so anything else placed in CustomElements is
            // removed along with the old region labels.
            instance.MainScale.RangeBars.Clear();
            instance.MainScale.CustomElements.Clear();

            // Ranges must be non-null, since Where is called on it directly; entries with
            // IsVisible false add neither a bar nor a label.
            foreach (var range in instance.Ranges.Where(range => range.IsVisible))
            {
                // The bar spans from range.Minimum as anchor to range.Maximum; inactive ranges are
                // drawn LightGray whatever their Color.
                var newRange = new LinearScaleRangeBar
                {
                    Presentation = new DefaultLinearScaleRangeBarPresentation
                    {
                        Fill = range.IsActive ? new SolidColorBrush(range.Color) : new SolidColorBrush(Colors.LightGray)
                    },
                    Options = new LinearScaleRangeBarOptions { Offset = 0 },
                    AnchorValue = range.Minimum,
                    Value = range.Maximum
                };

                instance.MainScale.RangeBars.Add(newRange);

                // The region letter sits at the bar's upper end when RegionName is "H" and at its
                // lower end for any other name, 5 units off the scale.
                var newCustomLabel = new ScaleCustomLabel
                {
                    Content = range.RegionName,
                    Value = range.RegionName == "H" ? range.Maximum : range.Minimum,
                    Offset = 5
                };

                instance.MainScale.CustomElements.Add(newCustomLabel);
            }
        }

        #endregion

        #region GetTicks

        /// <summary>
        /// Gets the ticks.
        /// </summary>
        /// <param name="gaugeSettings">The gauge settings.</param>
        /// <returns>IEnumerable&lt;Tick&gt;.</returns>
        private static IEnumerable<Tick> GetTicks(RangeSettings gaugeSettings)
        {
            if (gaugeSettings.MajorIntervalSpacing == null)
            {
                // Without a major spacing, which happens for an empty or inverted extended range,
                // no ticks are produced and the scale gets no custom labels.
                yield break;
            }

            // The decimal count of the spacing sets the label format: a spacing of 0.25 gives 2
            // decimals and format N2, while a spacing of 20 gives N0.
            var numString = decimal.Parse(gaugeSettings.MajorIntervalSpacing.ToString(), NumberStyles.Any);
            var split = numString.ToString(CultureInfo.InvariantCulture).Split('.');
            var formatString = split.Length > 1 ? split[1].Length : 0;
            var format = $"N{formatString}";

            // With NumOfMinorIntervals 5 and a spacing of 20, minor ticks fall every 4 units.
            var minorTickSpacing = gaugeSettings.MajorIntervalSpacing.Value / gaugeSettings.NumOfMinorIntervals;
            var log10 = gaugeSettings.ExtendedMaximum - gaugeSettings.ExtendedMinimum;
            // log10 holds the extended span, and rounding the interval count up reaches
            // ExtendedMaximum: a span from -20 to 120 with spacing 20 gives 7 intervals, so majors
            // run from -20 to 120.
            var numOfMajorIntervals = (int)Math.Ceiling(log10 / gaugeSettings.MajorIntervalSpacing.Value);

            for (var i = 0; i <= numOfMajorIntervals; i++)
            {
                // Each major value is rounded to the spacing's decimal count, so that repeated
                // float arithmetic lands on values that match their labels.
                var majorTickValue = (float) Math.Round(gaugeSettings.ExtendedMinimum + (i * gaugeSettings.MajorIntervalSpacing.Value), formatString);

                // Ticks within Minimum..Maximum are regular; ticks only in the extended margin are
                // flagged IsExtendedRange, and values outside both ranges are dropped.
                if (majorTickValue <= gaugeSettings.Maximum && majorTickValue >= gaugeSettings.Minimum)
                {
                    yield return new Tick { Position = majorTickValue, Label = majorTickValue.ToString(format, CultureInfo.CurrentUICulture) };
                }
                else if (majorTickValue <= gaugeSettings.ExtendedMaximum && majorTickValue >= gaugeSettings.ExtendedMinimum)
                {
                    yield return new Tick { Position = majorTickValue, Label = majorTickValue.ToString(format, CultureInfo.CurrentUICulture), IsExtendedRange = true };
                }

                // Minor ticks carry no Label and use the same in-range and extended
                // classification; none are generated after the last major tick.
                for (var j = 1; j < gaugeSettings.NumOfMinorIntervals; j++)
                {
                    if (i == numOfMajorIntervals)
                    {
                        continue;
                    }

                    var minorTickValue = majorTickValue + (j * minorTickSpacing);
                    if (minorTickValue <= gaugeSettings.Maximum && minorTickValue >= gaugeSettings.Minimum)
                    {
                        yield return new Tick { Position = minorTickValue };
                    }
                    else if (minorTickValue <= gaugeSettings.ExtendedMaximum && minorTickValue >= gaugeSettings.ExtendedMinimum)
                    {
                        yield return new Tick { Position = minorTickValue, IsExtendedRange = true };
                    }
                }
            }
        }

        #endregion

        #region PropertyChanged

        /// <summary>
        /// Gets or sets the string value.
        /// </summary>
        /// <value>The string value.</value>
        public string StringValue
	    {
	        get => this._stringValue;
	        set
	        {
	            this._stringValue = value;
                // Raises PropertyChanged unconditionally, so each Value or Settings change
                // notifies the bound text even when the string is unchanged.
                OnPropertyChanged(nameof(this.StringValue));
	        }
	    }

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Ons the property changed.
        /// </summary>
        /// <param name="propName">Name of the property.</param>
        private void OnPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        #endregion

    }
}
