/*
 * Computes axis limits and a major step from a value range. The constructor stores the inputs and
 * runs CalculateExtendedLimitsAndMajorInterval. That method widens the range, pads it, and picks a
 * step of 0.2, 0.5, 1 or 2 times a power of ten. It then snaps ExtendedMinimum down and
 * ExtendedMaximum up to multiples of that step. Changing an input afterwards leaves the derived
 * values as they were until the method is called again.
 */
using System;
using static Telsarel.Core.Shared.Extensions;

namespace Telsarel.Core.Ui
{
    public class RangeSettings
    {
        public int NumOfMinorIntervals { get; set; } = 5;

        public RangeSettings(float minimum, float maximum, float extensionWidthFactor, int displayFormat)
        {
            Minimum = minimum;
            Maximum = maximum;
            ExtensionWidthFactor = extensionWidthFactor;
            DisplayFormat = displayFormat;
            CalculateExtendedLimitsAndMajorInterval();
        }

        public float Minimum { get; set; }

        public float Maximum { get; set; }

        public float ExtensionWidthFactor { get; set; }

        public int DisplayFormat { get; set; }

        public float ExtendedMaximum { get; private set; }

        public float ExtendedMinimum { get; private set; }

        /// <summary>
        /// Null when the widened range is empty or inverted; in that case the widened limits are
        /// the whole result.
        /// </summary>
        public float? MajorIntervalSpacing { get; private set; }

        /// <summary>
        /// Compares only the stored inputs through EqualTo, never the derived limits or the step.
        /// </summary>
        public override bool Equals(object obj)
        {
            var b = obj as RangeSettings;
            if (b != null && b.Minimum.EqualTo(Minimum) && b.Maximum.EqualTo(Maximum) && b.ExtensionWidthFactor.EqualTo(ExtensionWidthFactor) && b.DisplayFormat.EqualTo(DisplayFormat) && b.DisplayFormat.EqualTo(DisplayFormat))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public void CalculateExtendedLimitsAndMajorInterval()
        {
            // Both ends move out by the same offset; for example, Minimum 0, Maximum 100 and
            // factor 0.1 give -10 and 110.
            var extensionOffset = Math.Abs(Maximum - Minimum) * ExtensionWidthFactor;
            var newMinLimit = ExtendedMinimum = Minimum - extensionOffset;
            var newMaxLimit = ExtendedMaximum = Maximum + extensionOffset;

            if (newMaxLimit.EqualTo(newMinLimit) || newMaxLimit < newMinLimit)
            {
                MajorIntervalSpacing = null;
                return;
            }

            // 1. calc minLimit and maxLimit
            const double multiplicator = 0.05;
            const double rangeThreshold = 0.1667;

            var minLimit = 0.0f;
            var maxLimit = 0.0f;
            var finalRange = 0.0f;

            // a) minLimit > 0 && maxLimit > 0
            if (newMaxLimit >= 0.0f && newMinLimit >= 0.0f)
            {
                // The axis starts at zero once the span exceeds about a sixth of the top. For
                // 20..100 this gives 0. For 90..100 the span of 10 is under 16.67, so the bottom
                // drops half a span to 85, and the top gains 5% of the span to reach 100.5.
                minLimit = newMaxLimit - newMinLimit > rangeThreshold * newMaxLimit ? 0.0f : newMinLimit - (newMaxLimit - newMinLimit) / 2;
                maxLimit = newMaxLimit + (float)multiplicator * (newMaxLimit - newMinLimit);
            }
            // b) minLimit < 0 && maxLimit < 0
            else if (newMaxLimit < 0.0f && newMinLimit < 0.0f)
            {
                minLimit = newMinLimit + (float)multiplicator * (newMinLimit - newMaxLimit);
                // This mirrors the positive case: the top goes to zero when the span is large
                // compared with the bottom, and otherwise rises by half a span.
                maxLimit = newMaxLimit - newMinLimit > rangeThreshold * Math.Abs(newMinLimit) ? 0.0f : newMaxLimit - (newMinLimit - newMaxLimit) / 2;
            }
            // c) minLimit < 0 && maxLimit > 0
            else if (newMinLimit < 0.0f && newMaxLimit >= 0.0f)
            {
                // For a range that crosses zero, both ends move out by 5% of the span, so -10..110
                // becomes -16..116.
                minLimit = newMinLimit + (float)multiplicator * (newMinLimit - newMaxLimit);
                maxLimit = newMaxLimit + (float)multiplicator * (newMaxLimit - newMinLimit);
            }

            // After the guard the widened maximum is above the minimum, so one of the three
            // branches always sets both limits.
            finalRange = maxLimit - minLimit;

            // get number just needed ...range 1 - 10
            var multifactor = 1.0f;

            // Scales the span into 1..10 by powers of ten and tracks the scale factor: 132 becomes
            // 1.32 with multifactor 0.01, and 0.05 becomes 5 with multifactor 100.
            if (finalRange > 0 && finalRange < 1)
            {
                for (; finalRange < 1; finalRange *= 10)
                {
                    multifactor *= 10.0f;
                }
            }
            else if (finalRange > 10)
            {
                for (; finalRange > 10; finalRange /= 10)
                {
                    multifactor = multifactor * 1.0f / 10.0f;
                }
            }
            else if (finalRange >= 1)
            {
            }

            // calculate hr_step_multiplier or spacing factor //for Y-axis  
            MajorIntervalSpacing = 1f;
            // The step is chosen from the scaled span and then divided by multifactor to return to
            // real units; 1.32 falls in 1..1.9, so 0.2 / 0.01 gives 20.
            if (finalRange >= 1.0 && finalRange < 1.9)
            {
                MajorIntervalSpacing = 0.2f / multifactor; //!< 0.2;
            }
            else if (finalRange >= 1.9 && finalRange < 4.76)
            {
                MajorIntervalSpacing = 0.5f / multifactor; //!< 0.5;
            }
            else if (finalRange >= 4.76 && finalRange < 9.52)
            {
                MajorIntervalSpacing = 1.0f / multifactor; //!< 1.0;
            }
            else
            {
                MajorIntervalSpacing = 2.0f / multifactor; //!< 2.0;
            }
            MajorIntervalSpacing = (float)Math.Round(MajorIntervalSpacing.Value, DisplayFormat + 1);

            // The C# remainder takes the sign of the dividend, so both branches raise the top to
            // the next multiple: 116 % 20 = 16 gives 120, and -7 % 5 = -2 gives -5.
            float remainder = maxLimit % MajorIntervalSpacing.Value;
            if (Math.Abs(remainder) > float.Epsilon)
            {
                ExtendedMaximum = remainder > 0 ? maxLimit + (MajorIntervalSpacing.Value - remainder) : maxLimit - remainder;
            }
            else
            {
                ExtendedMaximum = maxLimit;
            }

            // A zero bottom stays at zero. Any other bottom drops to the next multiple: -16 % 20 =
            // -16 gives -20, and 13 % 5 = 3 gives 10.
            if (Math.Abs(minLimit) > float.Epsilon)
            {
                var minRemainder = minLimit % MajorIntervalSpacing.Value;
                if (Math.Abs(minRemainder) > float.Epsilon)
                {
                    ExtendedMinimum = minRemainder < 0 ? minLimit - (MajorIntervalSpacing.Value - Math.Abs(minRemainder)) : minLimit - minRemainder;
                }
                else
                {
                    ExtendedMinimum = minLimit;
                }
            }
            else
            {
                ExtendedMinimum = minLimit;
            }
        }
    }
}
