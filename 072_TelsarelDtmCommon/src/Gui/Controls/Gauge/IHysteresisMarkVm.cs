using System.ComponentModel;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    /// <summary>
    /// Represents a segment border with a horizontal line.
    /// </summary>
    public interface IHysteresisMarkVm : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the ordinal level of the value.
        /// </summary>
        uint Level { get; }

        /// <summary>
        /// Gets the exact value of the segment.
        /// </summary>
        double Value { get; }

        /// <summary>
        /// Should the Hysteresis Mark be visible or not.
        /// </summary>
        bool IsVisible { get; }
    }
}
