/*
 * Gauge view model: its range settings and current float value.
 */
namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    public interface IGaugeViewModel
    {
        RangeSettings GaugeSettings { get; }

        float CurrentValue { get; }
    }
}
