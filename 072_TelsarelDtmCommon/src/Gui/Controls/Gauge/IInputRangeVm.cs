using System.ComponentModel;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    /// <summary>
    /// Represents an input range of a gauge.
    /// </summary>
    public interface IInputRangeVm : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the beginning of the range.
        /// </summary>
        double RangeStart { get; }

        /// <summary>
        /// Gets the end of the range.
        /// </summary>
        double RangeEnd { get; }

        /// <summary>
        /// Gets the width of the range.
        /// </summary>
        double RangeWidth { get; }
    }
}
