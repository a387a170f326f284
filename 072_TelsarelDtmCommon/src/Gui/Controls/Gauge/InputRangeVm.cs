/*
 * Keeps an input range's start and end as bindable values and computes its width from them, so
 * each bound change also announces a RangeWidth change.
 */
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    /// <summary>
    /// The viewmodel for the input ranges.
    /// </summary>
    public class InputRangeVm : ViewModelElement, IInputRangeVm
    {
        private double _rangeEnd;
        private double _rangeStart;

        /// <inheritdoc />
        public double RangeStart
        {
            get => this._rangeStart;
            internal set
            {
                this.SetProperty(ref this._rangeStart, value);
                // RangeWidth has no setter of its own, so without this, width bindings would keep
                // the old value.
                this.InvokePropertyChanged(nameof(this.RangeWidth));
            }
        }

        /// <inheritdoc />
        public double RangeEnd
        {
            get => this._rangeEnd;
            internal set
            {
                this.SetProperty(ref this._rangeEnd, value);
                this.InvokePropertyChanged(nameof(this.RangeWidth));
            }
        }

        /// <inheritdoc />
        public double RangeWidth
        {
            // Start 2 and end 7 give 5; an end below start gives a negative width.
            get => this.RangeEnd - this.RangeStart;
        }
    }
}
