using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    /// <summary>
    /// A colored range drawn on the linear graph gauge.
    /// </summary>
    public class RangeItem
    {
        /// <summary>
        /// Gets the color of the range.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Gets the width of the range.
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Gets the start position of the range.
        /// </summary>
        public double StartPosition { get; set; }

        /// <summary>
        /// Gets whether the range is active.
        /// </summary>
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// A marker drawn on the linear graph gauge.
    /// </summary>
    public class Marker
    {
        /// <summary>
        /// Gets the color of the marker.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Gets the position of the marker.
        /// </summary>
        public double Position { get; set; }
    }

    /// <summary>
    /// A tick drawn on the scale of the linear graph gauge.
    /// </summary>
    public class Tick
    {
        /// <summary>
        /// Gets the label of the tick.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets the position of the tick.
        /// </summary>
        public double Position { get; set; }

        /// <summary>
        /// Gets whether the tick is in the extended range.
        /// </summary>
        public bool IsExtendedRange { get; set; }
    }

    /// <summary>
    /// The view model for the linear graph gauge, computed from the attached gauge control.
    /// </summary>
    public class LinearGraphGaugeViewModel : AttachedViewModelBase
    {
        /// <summary>
        /// Gets the maximum of the gauge.
        /// </summary>
        public double GaugeMaximum
        {
            get
            {
                if (this.Gauge == null)
                {
                    // Without an attached gauge the scale falls back to -25 to 25, so the view
                    // still has a range to lay out.
                    return 25.0;
                }
                
                return this.Gauge.Maximum;
            }
        }

        /// <summary>
        /// Gets the minimum of the gauge.
        /// </summary>
        public double GaugeMinimum
        {
            get
            {
                if (this.Gauge == null)
                {
                    return -25.0;
                }
                    
                return this.Gauge.Minimum;
            }
        }

        /// <summary>
        /// Gets the major ticks.
        /// </summary>
        public IEnumerable<Tick> MajorTicks
        {
            get
            {
                // A zero tick count would divide by zero and make the loops run without end, so
                // nothing is yielded.
                if ((this.Gauge == null) || (this.Gauge.MajorTicks == 0))
                {
                    yield break;
                }

                var format = "N0";

                // Spacing is rounded to two decimals. Example: min 0, max 10, 3 ticks gives 3.33,
                // so ticks fall at 0, 3.33, 6.66 and 9.99. A spacing that rounds to zero becomes
                // 0.01, the smallest step at that precision, so the loops still advance.
                var tickSpacing = Math.Round((this.Gauge.Maximum - this.Gauge.Minimum) / this.Gauge.MajorTicks, 2);
                if (tickSpacing == 0)
                {
                    tickSpacing = 0.01;
                }

                // The loop counter is rounded to two places before the compare, so a sum that
                // drifts just past Maximum still yields the last tick.
                for (var tick = this.Gauge.Minimum; Math.Round(tick, 2) <= this.Gauge.Maximum; tick += tickSpacing)
                {
                    yield return new Tick { Position = tick, Label = tick.ToString(format) };
                }

                // Extended ticks keep the same spacing and walk outward from the normal range;
                // none appear when the extended bound equals the normal one.
                for (var tick = this.Gauge.Minimum - tickSpacing; tick >= this.Gauge.ExtendedMinimum; tick -= tickSpacing)
                {
                    yield return new Tick { Position = tick, Label = tick.ToString(format), IsExtendedRange = true };
                }

                for (var tick = this.Gauge.Maximum + tickSpacing; tick <= this.Gauge.ExtendedMaximum; tick += tickSpacing)
                {

                    yield return new Tick { Position = tick, Label = tick.ToString(format), IsExtendedRange = true };
                }
            }
        }

        /// <summary>
        /// Gets whether the marker is visible.
        /// </summary>
        public bool MarkerVisibility
        {
            get
            {
                if (this.Gauge == null)
                {
                    return false;
                }

                return this.Gauge.MarkerVisibility;
            }
        }

        /// <summary>
        /// Gets the minor ticks.
        /// </summary>
        public IEnumerable<Tick> MinorTicks
        {
            get
            {
                if ((this.Gauge == null) || (this.Gauge.MinorTicks == 0))
                {
                    yield break;
                }

                // Unlike the major ticks, this spacing is not rounded, so floating drift can drop
                // the tick at Maximum.
                var tickSpacing = (this.Gauge.Maximum - this.Gauge.Minimum) / this.Gauge.MinorTicks;

                for (var tick = this.Gauge.Minimum; tick <= this.Gauge.Maximum; tick += tickSpacing)
                {
                    yield return new Tick { Position = tick };
                }

                for (var tick = this.Gauge.Minimum - tickSpacing; tick >= this.Gauge.ExtendedMinimum; tick -= tickSpacing)
                {
                    yield return new Tick { Position = tick, IsExtendedRange = true};
                }

                for (var tick = this.Gauge.Maximum + tickSpacing; tick <= this.Gauge.ExtendedMaximum; tick += tickSpacing)
                {
                    yield return new Tick { Position = tick, IsExtendedRange = true};
                }
            }
        }

        /// <summary>
        /// Gets the visible qualitative ranges.
        /// </summary>
        public IEnumerable<RangeItem> Ranges
        {
            get
            {
                if (this.Gauge == null)
                {
                    yield break;
                }

                // Hidden ranges are skipped. Width is Maximum minus Minimum, e.g. 20 to 35 gives a
                // width of 15.
                foreach (var item in this.Gauge.QualitativeRange.Where(item => item.IsVisible))
                {
                    yield return new RangeItem
                    {
                        Color = item.Color,
                        StartPosition = item.Minimum,
                        Width = item.Maximum - item.Minimum,
                        IsActive = item.IsActive
                    };
                }
            }
        }

        /// <summary>
        /// Gets the qualitative markers.
        /// </summary>
        public IEnumerable<Marker> Markers
        {
            get
            {
                if (this.Gauge == null)
                {
                    yield break;
                }

                for (var i = 0; i < this.Gauge.QualitativeMarkers.Count; i++)
                {
                    var item = this.Gauge.QualitativeMarkers[i];
                    // Every marker is yielded; IsVisible and IsActive are not checked here.
                    yield return new Marker { Color = item.Color, Position = item.Value};
                }
            }
        }

        /// <summary>
        /// The cast throws if the DataContext is set to anything other than a GaugeControl.
        /// </summary>
        private GaugeControl Gauge => this.DataContext == null ? null : (GaugeControl)this.DataContext;

        /// <inheritdoc />
        protected override void AdaptedDataContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Value changes are skipped, so a value update alone does not recompute ticks, ranges
            // and markers.
            if (e.PropertyName == "Value")
            {
                return;
            }

            // An empty property name tells WPF that all properties changed, so every computed
            // collection is read again.
            this.OnPropertyChanged("");
        }

        /// <inheritdoc />
        protected override void AttachedElement_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Changes on all properties are raised before the base class handles the resize.
            this.OnPropertyChanged("");
            base.AttachedElement_SizeChanged(sender, e);
        }
    }
}
