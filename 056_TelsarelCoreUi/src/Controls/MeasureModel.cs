using System;

namespace Telsarel.Core.Ui.Controls
{
    /// <summary>One point of a trend: when it was measured and the value.</summary>
    public class MeasureModel
    {
        public DateTime DateTime { get; set; }

        public double Value { get; set; }
    }
}
