/*
 * A linear gauge control that shows one float value against a RangeSettings scale. Both dependency
 * properties share one change callback. A Settings change rebuilds the scale's custom tick labels
 * from GetTicks. Any Value or Settings change decides whether the marker is shown, which it is
 * only inside the extended range, and reformats the text value. MarkerVisibility and StringValue
 * are plain properties that raise PropertyChanged so the XAML can bind to them.
 */
namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using DevExpress.Xpf.Gauges;
    using Point = System.Windows.Point;

    /// <summary>
    /// Interaction logic for LinearValueGauge.xaml
    /// </summary>
    public partial class LinearValueGauge : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The default is written as 0.0f because a WPF default value must match the registered
        /// float type.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                "Value",
                propertyType: typeof(float),
                ownerType: typeof(LinearValueGauge),
                typeMetadata: new PropertyMetadata(0.0f, PropertyChangedCallback));

        /// <summary>
        /// A null default means the control starts with no ticks. It also keeps the marker hidden
        /// after the first change.
        /// </summary>
        public static readonly DependencyProperty SettingsProperty =
            DependencyProperty.Register(
                "Settings",
                propertyType: typeof(RangeSettings),
                ownerType: typeof(LinearValueGauge),
                typeMetadata: new FrameworkPropertyMetadata(null, PropertyChangedCallback));

        private string _stringValue;

        /// <summary>
        /// The marker starts visible and keeps that state until the first Value or Settings change
        /// evaluates it.
        /// </summary>
        private bool _markerVisible = true;

        /// <summary>
        ///     Instantiates a new instance of the <see cref="LinearValueGauge" /> class.
        /// </summary>
        public LinearValueGauge()
        {
            InitializeComponent();
        }

        public float Value
        {
            get { return (float)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public RangeSettings Settings
        {
            get { return (RangeSettings)GetValue(SettingsProperty); }
            set { SetValue(SettingsProperty, value); }
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public bool MarkerVisibility
        {
            get
            {
                return _markerVisible;
            }

            set
            {
                _markerVisible = value;
                OnPropertyChanged("MarkerVisibility");
            }
        }

        public string StringValue
        {
            get
            {
                return _stringValue;
            }

            set
            {
                _stringValue = value;
                OnPropertyChanged("StringValue");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This callback is shared by both properties, so the Property check decides which steps
        /// run.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            LinearValueGauge linearValueGauge = (LinearValueGauge)dependencyObject;
            if (dependencyPropertyChangedEventArgs.Property == SettingsProperty)
            {
                // A null Settings leaves an empty list, so clearing the labels removes all old
                // ticks.
                var ticks = linearValueGauge.Settings != null ? GetTicks(linearValueGauge.Settings).ToList() : new List<Tick>();
                linearValueGauge.MainScale.CustomLabels.Clear();
                foreach (var tick in ticks)
                {
                    var tickLabelCollection = linearValueGauge.MainScale.CustomLabels;
                    var newTick = new ScaleCustomLabel
                    {
                        Content = tick,
                        Value = tick.Position,
                        Offset = -10,
                        RenderTransformOrigin = new Point(0.5, 0.5),  // used for correct rotation of the labels
                        ContentTemplate = (DataTemplate)linearValueGauge.Resources["TickDataTemplate"]
                    };

                    tickLabelCollection.Add(newTick);
                }
            }
            // A Settings change also runs this block, so the marker and text follow a new range
            // even when Value is unchanged.
            if (dependencyPropertyChangedEventArgs.Property == ValueProperty || dependencyPropertyChangedEventArgs.Property == SettingsProperty)
            {
                if (linearValueGauge.Settings != null)
                {
                    // Both bounds are inclusive and use the extended range, not Minimum and
                    // Maximum. This lets the marker still show in the extension zone.
                    if (linearValueGauge.Value >= linearValueGauge.Settings.ExtendedMinimum && linearValueGauge.Value <= linearValueGauge.Settings.ExtendedMaximum)
                    {
                        linearValueGauge.MarkerVisibility = true;
                    }
                    else
                    {
                        linearValueGauge.MarkerVisibility = false;
                    }


                    // DisplayFormat is appended to "N". A value of 2 gives "N2", so 12.345 is
                    // shown as 12.35 in the UI culture. With null Settings, StringValue keeps its
                    // last text.
                    linearValueGauge.StringValue = linearValueGauge.Value.ToString("N" + linearValueGauge.Settings.DisplayFormat, CultureInfo.CurrentUICulture);
                }
                else
                {
                    linearValueGauge.MarkerVisibility = false;
                }
            }
        }

        /// <summary>
        /// Yields major and minor ticks from ExtendedMinimum upward in steps of
        /// MajorIntervalSpacing. A tick inside [Minimum, Maximum] is normal, a tick only inside the
        /// extended range is flagged IsExtendedRange, and any other tick is skipped. Only major
        /// ticks get a label.
        /// </summary>
        private static IEnumerable<Tick> GetTicks(RangeSettings gaugeSettings)
        {
            decimal decimalValue;
            // Without a major spacing no ticks are produced, so the scale is left without custom
            // labels.
            if (gaugeSettings.MajorIntervalSpacing == null) yield break;
            decimalValue = decimal.Parse(gaugeSettings.MajorIntervalSpacing.ToString(), NumberStyles.Any);
            // Counts the decimal places of the spacing from its invariant text. A spacing of 0.25
            // gives "0.25", which means 2 places and format "N2". A spacing of 5 gives 0 places
            // and "N0".
            var nums = decimalValue.ToString(CultureInfo.InvariantCulture).Split('.');
            var numOfDecimalPlaces = nums.Length > 1 ? nums[1].Length : 0;

            var formatString = string.Concat("N", numOfDecimalPlaces);
            var minorTickSpacing = gaugeSettings.MajorIntervalSpacing.Value / gaugeSettings.NumOfMinorIntervals;
            var range = gaugeSettings.ExtendedMaximum - gaugeSettings.ExtendedMinimum;
            // The count is rounded up so the last interval covers the top of the range. With
            // extended bounds −10 and 110 and a spacing of 25, the range is 120 and 120 / 25 =
            // 4.8, so the count is 5.
            var numOfMajorIntervals = (int)Math.Ceiling(range / gaugeSettings.MajorIntervalSpacing.Value);
            // The loop runs count + 1 times. In the example above, the majors are −10, 15, 40, 65,
            // 90 and 115. With Minimum 0 and Maximum 100, −10 is an extended tick, 115 is dropped,
            // and the rest are normal.
            for (var i = 0; i <= numOfMajorIntervals; i++)
            {
                // The value is rounded to the spacing's decimal places, so steps such as 0.1 do
                // not pile up floating-point residue in positions and labels.
                var majorTickValue = (float)Math.Round(gaugeSettings.ExtendedMinimum + i * gaugeSettings.MajorIntervalSpacing.Value, numOfDecimalPlaces);
                if (majorTickValue <= gaugeSettings.Maximum && majorTickValue >= gaugeSettings.Minimum)
                {
                    yield return new Tick
                    {
                        Position = majorTickValue,
                        Label = majorTickValue.ToString(formatString, CultureInfo.CurrentUICulture)
                    };
                }
                else if (majorTickValue <= gaugeSettings.ExtendedMaximum && majorTickValue >= gaugeSettings.ExtendedMinimum)
                {
                    yield return new Tick
                    {
                        Position = majorTickValue,
                        Label = majorTickValue.ToString(formatString, CultureInfo.CurrentUICulture),
                        IsExtendedRange = true
                    };
                }

                // Runs from 1 to NumOfMinorIntervals − 1 and is skipped after the last major. With
                // 5 minor intervals and a spacing of 25, the major 15 is followed by 20, 25, 30
                // and 35.
                for (var j = 1; j < gaugeSettings.NumOfMinorIntervals && i != numOfMajorIntervals; j++)
                {
                    // Minor ticks are offset from the rounded major value, so they line up with
                    // it.
                    var minorTickValue = majorTickValue + (j * minorTickSpacing);
                    if (minorTickValue <= gaugeSettings.Maximum && minorTickValue >= gaugeSettings.Minimum)
                    {
                        yield return new Tick
                        {
                            Position = minorTickValue
                        };
                    }
                    else if (minorTickValue <= gaugeSettings.ExtendedMaximum && minorTickValue >= gaugeSettings.ExtendedMinimum)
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

        /// <summary>
        /// Used only for the two plain properties. The dependency properties notify bindings
        /// through WPF itself.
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
