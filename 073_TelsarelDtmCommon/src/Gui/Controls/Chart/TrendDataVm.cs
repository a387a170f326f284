// ReSharper disable once CheckNamespace
namespace Telsarel.Dtm.Common.Gui.Controls.Chart
{
    /// <summary>
    /// The trend data.
    /// </summary>
    public class TrendDataVm
    {
        public float? Value { get; set; }

        public string Unit { get; set; }

        public RangeSettings ChartYAxisSettings;

        /// <summary>
        /// Replaces the Y-axis settings with a new RangeSettings on each call. The value and unit
        /// are stored alongside them, and TrendChartViewModel.Update copies all three.
        /// </summary>
        public void Update(float minimum, float maximum, float extensionWidthFactor, int precision, float value, string unit)
        {
            this.ChartYAxisSettings = new RangeSettings(minimum, maximum, extensionWidthFactor, precision);
            this.Value = value;
            this.Unit = unit;
        }
    }
}
