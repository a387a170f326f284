/*
 * Draws a DevExpress linear gauge with a tick scale and a value marker, driven by two dependency
 * properties. Assigning Settings rebuilds the scale labels from GetTicks. Assigning Value sets
 * MarkerVisibility by the extended limits and formats StringValue, both announced through
 * PropertyChanged. Neither callback refreshes the state the other one sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Gauges;
using Telsarel.Core.Ui;

namespace Telsarel.Core.Ui.Controls
{
    /// <summary>
    /// Interaction logic for LinearValueGauge.xaml
    /// </summary>
    public partial class LinearValueGauge : UserControl, INotifyPropertyChanged
    {
        private bool _markerVisible = true;
        private string _stringValue;

        /// <summary>
        /// Value and Settings share one callback, which branches on the Property in the event args.
        /// The callback fires only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
            typeof(float), typeof(LinearValueGauge), new PropertyMetadata(0f, PropertyChangedCallback));

        public static readonly DependencyProperty SettingsProperty =
            DependencyProperty.Register("Settings", typeof(RangeSettings), typeof(LinearValueGauge),
                new FrameworkPropertyMetadata(null, PropertyChangedCallback));

        public LinearValueGauge()
        {
            InitializeComponent();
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

        public bool MarkerVisibility
        {
            get { return _markerVisible; }
            set
            {
                _markerVisible = value;
                OnPropertyChanged("MarkerVisibility");
            }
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

        private static void PropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // No exception is caught here, so a throw from GetTicks or from formatting reaches
            // whatever set the property.
            var gauge = (LinearValueGauge) dependencyObject;
            if (dependencyPropertyChangedEventArgs.Property == SettingsProperty)
            {
                // A null Settings yields no ticks, so assigning null leaves the scale with no
                // custom labels.
                var ticks = GetTicks(gauge.Settings).ToList();

                gauge.MainScale.CustomLabels.Clear();

                foreach (var tick in ticks)
                {
                    // The label is built as in LinearRangeGauge, except that the Offset is -10
                    // instead of 0.
                    gauge.MainScale.CustomLabels.Add(new ScaleCustomLabel
                    {
                        Content = tick,
                        Value = tick.Position,
                        Offset = -10,
                        RenderTransformOrigin = new Point(.5, .5),
                        ContentTemplate = (DataTemplate) gauge.Resources["TickDataTemplate"]
                    }
                        );
                }
            }
            else if (dependencyPropertyChangedEventArgs.Property == ValueProperty)
            {
                if (gauge.Settings != null)
                {
                    // The limits are inclusive and extended. With ExtendedMaximum 10, a Value of
                    // 10 keeps the marker visible and 10.1 hides it.
                    if (gauge.Value >= gauge.Settings.ExtendedMinimum &&
                        gauge.Value <= gauge.Settings.ExtendedMaximum)
                    {
                        gauge.MarkerVisibility = true;
                    }
                    else
                    {
                        gauge.MarkerVisibility = false;
                    }
                    // With DisplayFormat 1 and Value 2.46 the format is N1, which an English UI
                    // culture renders as 2.5.
                    gauge.StringValue = gauge.Value.ToString("N" + gauge.Settings.DisplayFormat,
                        CultureInfo.CurrentUICulture);
                    // Returning here keeps the line below for the case with no Settings, where
                    // StringValue keeps its old text.
                    return;
                }

                gauge.MarkerVisibility = false;
            }
        }

        /// <summary>
        /// Steps from ExtendedMinimum by MajorIntervalSpacing, flags ticks outside Minimum..Maximum
        /// as IsExtendedRange, and drops ticks beyond the extended limits. Example: ExtendedMinimum
        /// -5, ExtendedMaximum 5, Minimum 0, Maximum 5, spacing 2 and 2 minor intervals give format
        /// N0 and a minor step of 1. The majors are -5, -3, -1, 1, 3 and 5, and the minors are -4,
        /// -2, 0, 2 and 4. Of these, -5, -4, -3, -2 and -1 are extended.
        /// </summary>
        private static IEnumerable<Tick> GetTicks(RangeSettings gaugeSettings)
        {
            if (gaugeSettings == null || !gaugeSettings.MajorIntervalSpacing.HasValue)
            {
                yield break;
            }

            var numberOfDecimalForDisplay =
                decimal.Parse(gaugeSettings.MajorIntervalSpacing.ToString(), NumberStyles.Any);
            var decomposed = numberOfDecimalForDisplay.ToString(CultureInfo.InvariantCulture).Split('.');
            var formatString = decomposed.Length > 1 ? decomposed[1].Length : 0;
            var format = "N" + formatString;

            var minorTickSpacing = gaugeSettings.MajorIntervalSpacing.Value/gaugeSettings.NumOfMinorIntervals;

            var fullScale = (float) gaugeSettings.ExtendedMaximum - (float) gaugeSettings.ExtendedMinimum;
            // Rounding up can put the last major beyond ExtendedMaximum, and the range checks
            // below drop it.
            var numOfMajorIntervals = (int) Math.Ceiling(fullScale/gaugeSettings.MajorIntervalSpacing.Value);

            for (var i = 0; i <= numOfMajorIntervals; i++)
            {
                // Rounding to the spacing's decimal count removes floating-point drift before the
                // inclusive comparisons.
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

                // No minor ticks follow the final major, and j starts at 1 so the major itself is
                // never repeated.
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

        /// <summary>
        /// The MarkerVisibility and StringValue setters call this on every assignment. Nothing is
        /// raised while no handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
