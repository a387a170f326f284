namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions
{
    /// <summary>
    /// Holds the measurement settings for one sensor type. Nothing here checks the values, so
    /// callers must keep MinValue below MaxValue and HysteresisMinValue at or below
    /// HysteresisMaxValue.
    /// </summary>
    public class SensorTypeMapping
    {
        /// <summary>
        /// ScalingFactor defaults to 1, so a mapping built without it keeps values unscaled.
        /// </summary>
        public SensorTypeMapping(string unit, float minValue, float maxValue, float minSpan, float hysteresisMinValue, float hysteresisMaxValue, string displayFormat, int resolution, int scalingFactor = 1)
        {
            Unit = unit;
            MinValue = minValue;
            MaxValue = maxValue;
            MinSpan = minSpan;
            HysteresisMinValue = hysteresisMinValue;
            HysteresisMaxValue = hysteresisMaxValue;
            // DisplayFormat, Resolution and ScalingFactor have private setters, so this
            // constructor is the only place they can be set. Unit, the range, MinSpan and the
            // hysteresis limits stay settable afterwards, which means a shared instance can change
            // for every user.
            DisplayFormat = displayFormat;
            Resolution = resolution;
            ScalingFactor = scalingFactor;
        }

        /// <SUMMARY>
        /// Gets or sets the unit.
        /// </SUMMARY>
        /// <VALUE>
        /// The unit.
        /// </VALUE>
        public string Unit { get; set; }

        /// <SUMMARY>
        /// Gets or sets the minimum value.
        /// </SUMMARY>
        /// <VALUE>
        /// The minimum value.
        /// </VALUE>
        public float MinValue { get; set; }

        /// <SUMMARY>
        /// Gets or sets the maximum value.
        /// </SUMMARY>
        /// <VALUE>
        /// The maximum value.
        /// </VALUE>
        public float MaxValue { get; set; }

        /// <SUMMARY>
        /// Gets or sets the minimum span.
        /// </SUMMARY>
        /// <VALUE>
        /// The minimum span.
        /// </VALUE>
        public float MinSpan { get; set; }

        /// <SUMMARY>
        /// Gets or sets the minimum hysteresis value.
        /// </SUMMARY>
        /// <VALUE>
        /// The minimum hysteresis value.
        /// </VALUE>
        public float HysteresisMinValue { get; set; }

        /// <SUMMARY>
        /// Gets or sets the maximum hysteresis value.
        /// </SUMMARY>
        /// <VALUE>
        /// The maximum hysteresis value.
        /// </VALUE>
        public float HysteresisMaxValue { get; set; }

        /// <SUMMARY>
        /// Gets the display format.
        /// </SUMMARY>
        /// <VALUE>
        /// The display format.
        /// </VALUE>
        public string DisplayFormat { get; private set; }

        /// <SUMMARY>
        /// Gets the resolution.
        /// </SUMMARY>
        /// <VALUE>
        /// The resolution.
        /// </VALUE>
        public int Resolution { get; private set; }

        /// <SUMMARY>
        /// Gets the scaling factor.
        /// </SUMMARY>
        /// <VALUE>
        /// The scaling factor.
        /// </VALUE>
        public int ScalingFactor { get; private set; }
    }
}
