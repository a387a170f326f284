using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.TorteVo.Shared.Definitions
{
    /// <summary>
    /// Maps sensor types to their measuring unit, range, display format and hysteresis options
    /// </summary>
	public class SensorTypeMapping
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SensorTypeMapping" /> class.
		/// </summary>
		/// <param name="calibrationParameterId">The calibration parameter identifier.</param>
		/// <param name="unit">The unit.</param>
		/// <param name="minValue">The minimum value.</param>
		/// <param name="maxValue">The maximum value.</param>
		/// <param name="hysteresisMinValue">The hysteresis minimum value.</param>
		/// <param name="hysteresisMaxValue">The hysteresis maximum value.</param>
		/// <param name="displayFormat">The display format.</param>
		/// <param name="resolution">The resolution.</param>
		public SensorTypeMapping(string calibrationParameterId, string unit, float minValue, float maxValue, float hysteresisMinValue, float hysteresisMaxValue, string displayFormat, int resolution)
		{
			// Every value is stored exactly as passed and nothing is checked, so callers must
			// supply a consistent mapping. An empty or null display format or unit is kept as it
			// is. All properties have private setters, so an instance cannot change after
			// construction.
			this.DisplayFormat = displayFormat;
			this.CalibrationParameterId = calibrationParameterId;
			this.Unit = unit;
			// The parameter list takes the minimum before the maximum, but nothing enforces that
			// it is smaller. Swapped arguments are stored as given and produce an inverted range
			// for anything that reads these bounds.
			this.MaxValue = maxValue;
			this.MinValue = minValue;
			// The hysteresis bounds are kept separate from the measuring range. They are not
			// clamped to it and not compared with each other.
			this.HysteresisMinValue = hysteresisMinValue;
			this.HysteresisMaxValue = hysteresisMaxValue;
            // Resolution is stored as a plain int with no range check, so zero or negative values
            // pass through unchanged.
            this.Resolution = resolution;
		}

        /// <summary>
        /// Gets the calibration parameter identifier.
        /// </summary>
        /// <value>
        /// The calibration parameter identifier.
        /// </value>
		public string CalibrationParameterId { get; private set; }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public string Unit { get; private set; }

        /// <summary>
        /// Gets the maximum value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        public float MaxValue { get; private set; }

        /// <summary>
        /// Gets the minimum value.
        /// </summary>
        /// <value>
        /// The minimum value.
        /// </value>
        public float MinValue { get; private set; }

        /// <summary>
        /// Gets the display format.
        /// </summary>
        /// <value>
        /// The display format.
        /// </value>
        public string DisplayFormat { get; private set; }

        /// <summary>
        /// Gets the hysteresis maximum value.
        /// </summary>
        /// <value>
        /// The hysteresis maximum value.
        /// </value>
		public float HysteresisMaxValue { get; private set; }

        /// <summary>
        /// Gets the hysteresis minimum value.
        /// </summary>
        /// <value>
        /// The hysteresis minimum value.
        /// </value>
		public float HysteresisMinValue { get; private set; }

        /// <summary>
        /// Gets the resolution.
        /// </summary>
        /// <value>
        /// The resolution.
        /// </value>
		public int Resolution { get; private set; }
	}
}
