/*
 * Converts between engineering values and raw integers for analog output ranges, for the analog
 * input current ranges of several device variants, and for percentages and delays. Each public
 * Calculate method first looks up an offset and an end of range, either through a
 * GetScalingParameters overload or from fixed numbers. It then hands both to one of two private
 * linear formulas, so every conversion shares one scale: the offset maps to raw 0 and the end of
 * range maps to raw 27648. The class holds no state, and each call is independent.
 */
#region using

using System;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;

#endregion

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    /// <summary>
    /// Calculations of the raw integer for scaled values
    /// </summary>
    internal class ScalingDependenciesCore
    {
        #region analog output

        /// <summary>
        /// isBipolar is not needed here, but the overload requires the out argument. Example:
        /// Current_4_20mA with 12.0 gives (12 - 4) * 27648 / 16 = 13824.
        /// </summary>
        public static int CalculateRawAnalogOutput(AORanges range, double scaledValue)
        {
            bool isBipolar;
            double rangeEnd;
            double offset;
            GetScalingParameters(range, out offset, out rangeEnd, out isBipolar);
            return CalculateRawInt(scaledValue, rangeEnd, offset);
        }


        /// <summary>
        /// Inverse of CalculateRawAnalogOutput for the same range: raw 13824 on Current_4_20mA
        /// gives 13824 * 16 / 27648 + 4 = 12.0.
        /// </summary>
        public static double CalculateScaledAnalogOutput(AORanges range, int rawValue)
        {
            bool isBipolar;
            double rangeEnd;
            double offset;
            GetScalingParameters(range, out offset, out rangeEnd, out isBipolar);
            return CalculateScaledValue(rawValue, rangeEnd, offset);
        }

        #endregion

        #region analog input

        /// <summary>
        /// The int range is cast to AIRanges without a check. Any value other than Current_10A,
        /// including one outside the enum, gets a 5.0 end of range instead of throwing.
        /// </summary>
        public static int CalculateRawAnalogInput10A(int range, double scaledValue)
        {
            double endOfRange;
            double offset;
            GetScalingParameters((AIRanges)range, out offset, out endOfRange);
            return CalculateRawInt(scaledValue, endOfRange, offset);
        }

        /// <summary>
        /// Inverse of CalculateRawAnalogInput10A; with Current_10A, raw 27648 gives 10.0 and raw
        /// 13824 gives 5.0.
        /// </summary>
        public static double CalculateScaledAnalogInput10A(int range, int rawValue)
        {
            double endOfRange;
            double offset;
            GetScalingParameters((AIRanges)range, out offset, out endOfRange);
            return CalculateScaledValue(rawValue, endOfRange, offset);
        }

        /// <summary>
        /// The int range is cast to AIRangesCml10A, and a value that matches none of its three
        /// cases throws ArgumentOutOfRangeException from the lookup. With Current_1A, 0.5 gives
        /// 13824.
        /// </summary>
        public static int CalculateRawAnalogInputCml10A(int range, double scaledValue)
        {
            double endOfRange;
            double offset;
            GetScalingParameters((AIRangesCml10A)range, out offset, out endOfRange);
            return CalculateRawInt(scaledValue, endOfRange, offset);
        }



        /// <summary>
        /// Inverse of CalculateRawAnalogInputCml10A; Current_5A with raw 27648 gives 5.0.
        /// </summary>
        public static double CalculateScaledAnalogInputCml10A(int range, int rawValue)
        {
            double endOfRange;
            double offset;
            GetScalingParameters((AIRangesCml10A)range, out offset, out endOfRange);
            return CalculateScaledValue(rawValue, endOfRange, offset);
        }
        /// <summary>
        /// Same pattern over AIRanges30A; with Current_25A, 12.5 gives 12.5 * 27648 / 25 = 13824.
        /// </summary>
        public static int CalculateRawAnalogInput30A(int range, double scaledValue)
        {
            double endOfRange;
            double offset;
            GetScalingParameters((AIRanges30A)range, out offset, out endOfRange);
            return CalculateRawInt(scaledValue, endOfRange, offset);
        }

        public static double CalculateScaledAnalogInput30A(int range, int rawValue)
        {
            double endOfRange;
            double offset;
            GetScalingParameters((AIRanges30A)range, out offset, out endOfRange);
            return CalculateScaledValue(rawValue, endOfRange, offset);
        }

        /// <summary>
        /// Uses AIRanges60A; with Current_40A, 10.0 gives 10 * 27648 / 40 = 6912.
        /// </summary>
        public static int CalculateRawAnalogInput60A(int range, double scaledValue)
        {
            double endOfRange;
            double offset;
            GetScalingParameters((AIRanges60A)range, out offset, out endOfRange);
            return CalculateRawInt(scaledValue, endOfRange, offset);
        }

        public static double CalculateScaledAnalogInput60A(int range, int rawValue)
        {
            double endOfRange;
            double offset;
            GetScalingParameters((AIRanges60A)range, out offset, out endOfRange);
            return CalculateScaledValue(rawValue, endOfRange, offset);
        }


        #endregion

        #region other

        /// <summary>
        /// Percentages map 0..100 onto 0..27648 with no offset. 50.0 gives 13824, and 33.3 gives
        /// 9206.784, which is rounded to 9207.
        /// </summary>
        public static int CalculateRawPercentage(double scaledValue)
        {
            return CalculateRawInt(scaledValue, 100, 0);
        }

        /// <summary>
        /// Raw values are whole numbers, so a round trip need not return the input: 9207 gives
        /// 33.3008..., not 33.3.
        /// </summary>
        public static double CalculateScaledPercentage(int rawValue)
        {
            return CalculateScaledValue(rawValue, 100, 0);
        }

        /// <summary>
        /// Same linear scale with 180 as the end of range: 90.0 gives 13824 and 180.0 gives 27648.
        /// </summary>
        public static int CalculateRawDelay(double scaledValue)
        {
            return CalculateRawInt(scaledValue, 180, 0);
        }

        public static double CalculateScaledDelay(int rawValue)
        {
            return CalculateScaledValue(rawValue, 180, 0);
        }

        #endregion


        /// <summary>
        /// Shared forward formula. Convert.ToInt32 rounds to the nearest integer, sending halves to
        /// the even neighbour, and throws OverflowException if the result lies outside the int
        /// range. Values below the offset give negative raw numbers; for example, 2.0 on a 4..20
        /// range gives -3456.
        /// </summary>
        private static int CalculateRawInt(double scaledValue, double endOfRange, double offset)
        {
            return Convert.ToInt32((scaledValue - offset) * 27648.0 / (endOfRange - offset));
        }

        /// <summary>
        /// Shared inverse formula. It returns a double without rounding, so every raw step yields
        /// an exact fraction of the span.
        /// </summary>
        private static double CalculateScaledValue(int rawValue, double endOfRange, double offset)
        {
            return rawValue * (endOfRange - offset) / 27648.0 + offset;
        }


        /// <summary>
        /// Maps each analog output range to its offset (sent as raw 0), its end of range (raw
        /// 27648) and a bipolar flag. Any other enum value throws ArgumentOutOfRangeException.
        /// </summary>
        public static void GetScalingParameters(AORanges range, out double offset, out double endOfRange,
                                                out bool isBipolar)
        {
            switch (range)
            {
                case AORanges.Voltage_0_10V:
                    offset = 0.0;
                    endOfRange = 10.0;
                    isBipolar = false;
                    break;
                // Ranges with a nonzero lower bound, such as 2-10 V, 1-5 V and 4-20 mA, store that
                // bound in offset, so the bound rather than zero maps to raw 0.
                case AORanges.Voltage_2_10V:
                    offset = 2.0;
                    endOfRange = 10.0;
                    isBipolar = false;
                    break;
                case AORanges.Voltage_0_5V:
                    offset = 0.0;
                    endOfRange = 5.0;
                    isBipolar = false;
                    break;
                case AORanges.Voltage_1_5V:
                    offset = 1.0;
                    endOfRange = 5.0;
                    isBipolar = false;
                    break;
                // Bipolar ranges keep offset 0, so their negative half is reached through negative
                // raw values: -5.0 V on this range gives -27648.
                case AORanges.Voltage_m5_5V:
                    offset = 0.0;
                    endOfRange = 5.0;
                    isBipolar = true;
                    break;
                case AORanges.Voltage_m10_10V:
                    offset = 0.0;
                    endOfRange = 10.0;
                    isBipolar = true;
                    break;
                case AORanges.Current_0_20mA:
                    offset = 0.0;
                    endOfRange = 20.0;
                    isBipolar = false;
                    break;
                case AORanges.Current_4_20mA:
                    offset = 4.0;
                    endOfRange = 20.0;
                    isBipolar = false;
                    break;
                case AORanges.Current_m20_20mA:
                    offset = 0.0;
                    endOfRange = 20.0;
                    isBipolar = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("range");
            }
        }

        /// <summary>
        /// Gets the scaling parameters.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="endOfRange">The end of range.</param>
        public static void GetScalingParameters(AIRanges range, out double offset, out double endOfRange)
        {
            // Offset is 0 for every AIRanges value, and the comparison below singles out only
            // Current_10A, so this overload never throws.
            offset = 0;
            //we have two different x V ranges (5 and 10)
            endOfRange = (range == AIRanges.Current_10A)
                                   ? 10.0
                                   : 5.0;
        }


        /// <summary>
        /// Gets the scaling parameters.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="endOfRange">The end of range.</param>
        public static void GetScalingParameters(AIRanges30A range, out double offset, out double endOfRange)
        {
            // Unlike the AIRanges overload, each case here names its end of range explicitly, and
            // unknown values throw.
            offset = 0;

            //we have three different x A ranges (20A, 25A and 30A)
            switch (range)
            {
                case AIRanges30A.Current_20A:
                    endOfRange = 20.0;
                    break;
                case AIRanges30A.Current_25A:
                    endOfRange = 25.0;
                    break;
                case AIRanges30A.Current_30A:
                    endOfRange = 30.0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("range");
            }
        }


        /// <summary>
        /// Gets the scaling parameters.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="endOfRange">The end of range.</param>
        public static void GetScalingParameters(AIRanges60A range, out double offset, out double endOfRange)
        {
            offset = 0;

            //we have three different x A ranges (40A, 50A and 60A)
            switch (range)
            {
                case AIRanges60A.Current_40A:
                    endOfRange = 40.0;
                    break;
                case AIRanges60A.Current_50A:
                    endOfRange = 50.0;
                    break;
                case AIRanges60A.Current_60A:
                    endOfRange = 60.0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("range");
            }
        }

        /// <summary>
        /// Gets the scaling parameters.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="endOfRange">The end of range.</param>
        public static void GetScalingParameters(AIRangesCml10A range, out double offset, out double endOfRange)
        {
            // CML10A current ranges end at 1, 5 or 10, and all start at zero.
            offset = 0;

            switch (range)
            {
                case AIRangesCml10A.Current_1A:
                    endOfRange = 1.0;
                    break;
                case AIRangesCml10A.Current_5A:
                    endOfRange = 5.0;
                    break;
                case AIRangesCml10A.Current_10A:
                    endOfRange = 10.0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("range");
            }
        }
    }
}
