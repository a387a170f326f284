/*
 * Holds a linear gauge's scale, tick counts, value and qualitative ranges and markers as plain
 * properties. Each setter stores the value and raises PropertyChanged with the property's name,
 * which the attached LinearGraphGaugeViewModel picks up because the gauge is its data context. The
 * range and marker collections are created once and never replaced.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    /// <summary>
    /// The linear graph gauge: its scale limits, tick counts, value, and the qualitative ranges and markers drawn on it.
    /// It is the data context of the <see cref="LinearGraphGaugeViewModel"/>, which recomputes on each change.
    /// </summary>
    public class GaugeControl : Control, INotifyPropertyChanged
    {
        private double _value;
        private double _minimum;
        private double _maximum;
        /// <summary>
        /// The extended limits are stored apart from Minimum and Maximum and are notified under
        /// their own names.
        /// </summary>
        private double _extendedMinimum;
        private double _extendedMaximum;
        private int _majorTicks;
        private int _minorTicks;
        /// <summary>
        /// All other fields start at zero; markers start visible.
        /// </summary>
        private bool _markerVisibility = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public double Value { get => _value; set => Set(ref _value, value, nameof(Value)); }

        public double Minimum { get => _minimum; set => Set(ref _minimum, value, nameof(Minimum)); }

        public double Maximum { get => _maximum; set => Set(ref _maximum, value, nameof(Maximum)); }

        public double ExtendedMinimum { get => _extendedMinimum; set => Set(ref _extendedMinimum, value, nameof(ExtendedMinimum)); }

        public double ExtendedMaximum { get => _extendedMaximum; set => Set(ref _extendedMaximum, value, nameof(ExtendedMaximum)); }

        public int MajorTicks { get => _majorTicks; set => Set(ref _majorTicks, value, nameof(MajorTicks)); }

        public int MinorTicks { get => _minorTicks; set => Set(ref _minorTicks, value, nameof(MinorTicks)); }

        public bool MarkerVisibility { get => _markerVisibility; set => Set(ref _markerVisibility, value, nameof(MarkerVisibility)); }

        /// <summary>
        /// Get-only, so no PropertyChanged is ever raised for this property itself.
        /// </summary>
        public QualitativeRanges QualitativeRange { get; } = new QualitativeRanges();

        public QualitativeMarkers QualitativeMarkers { get; } = new QualitativeMarkers();

        /// <summary>
        /// Raises the event on every assignment, including one that stores the value already held,
        /// so listeners recompute each time.
        /// </summary>
        private void Set<T>(ref T field, T value, string propertyName)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
