namespace Telsarel.Dtm.Common.Gui.Controls
{
    /// <summary>
    /// Show tick for LinearRangeGauge
    /// </summary>
    public class Tick
    {
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public float Position { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is extended range].
        /// </summary>
        /// <value><c>true</c> if [is extended range]; otherwise, <c>false</c>.</value>
        public bool IsExtendedRange { get; set; }
    }
}
