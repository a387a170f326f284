/*
 * Holds a gauge's display range and derives from it a widened scale range and a tick spacing. The
 * constructor stores the inputs and calls CalculateExtendedLimitsAndMajorInterval. That method
 * widens Minimum and Maximum by ExtensionWidthFactor, picks a round major spacing and snaps the
 * extended bounds outward to multiples of it. Changing an input through its setter does not update
 * the derived values until that method is called again.
 */
using System;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    /// <summary>
    /// Range Settings
    /// </summary>
    public class RangeSettings
    {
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

	    public float? MajorIntervalSpacing { get; private set; }

	    /// <summary>
	    /// Used by the gauge's tick generation; it plays no part in the calculation below.
	    /// </summary>
	    public int NumOfMinorIntervals { get; set; } = 5;

	    /// <summary>
	    /// Settings are equal when Minimum, Maximum, ExtensionWidthFactor and DisplayFormat match
	    /// by EqualTo; derived values and NumOfMinorIntervals are not compared.
	    /// </summary>
	    public override bool Equals(object obj)
	    {
            var other = obj as RangeSettings;
            if (other != null
                && other.Minimum.EqualTo(Minimum)
                && other.Maximum.EqualTo(Maximum)
                && other.ExtensionWidthFactor.EqualTo(ExtensionWidthFactor)
                && other.DisplayFormat.EqualTo(DisplayFormat)
                && other.DisplayFormat.EqualTo(DisplayFormat))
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
	        // For example, Minimum 0, Maximum 100 and factor 0.1 give a margin of 10, so newMin is
	        // -10 and newMax is 110.
	        var extensionRange = (Math.Abs(Maximum - Minimum) * ExtensionWidthFactor);
	        var newMin = ExtendedMinimum = Minimum - extensionRange;
	        var newMax = ExtendedMaximum = Maximum + extensionRange;

            // An empty or inverted range gets no spacing, and the extended limits keep the
            // unsnapped margins.
            if (newMax.EqualTo(newMin) || newMax < newMin)
            {
                MajorIntervalSpacing = null;
                return;
            }

            var significandMax = 0f;
	        var significandMin = 0f;
	        var significand = 0f;
	        var exponent = 1f;

	        // Each branch pads the span by 5 percent away from zero. When both ends share a sign
	        // and the span exceeds about a sixth of the larger magnitude, the end nearer zero
	        // becomes 0; otherwise that end is padded by half the span. The example crosses zero
	        // and gives -16 and 116.
	        if (newMax >= 0f && newMin >= 0f)
	        {
	            significandMin = newMax - newMin > 0.1667 * newMax ? 0f : newMin - (newMax - newMin) / 2;
	            significandMax = newMax + 0.05f * (newMax - newMin);
	        }
	        else if (newMax < 0f && newMin < 0f)
	        {
	            significandMin = newMin + 0.05f * (newMin - newMax);
	            significandMax = newMax - newMin > 0.1667 * Math.Abs(newMin) ? 0f : newMax - (newMin - newMax) / 2;
	        }
	        else if (newMin < 0f && newMax >= 0)
	        {
	            significandMin = newMin + 0.05f * (newMin - newMax);
	            significandMax = newMax + 0.05f * (newMax - newMin);
	        }

	        significand = significandMax - significandMin;

	        // The loops scale the padded span into 1..10 and keep the factor in exponent: 132
	        // becomes 1.32 with exponent 0.01.
	        if (significand > 0f && significand < 1f)
	        {
	            while (significand < 1f)
	            {
	                exponent *= 10f;
	                significand *= 10f;
	            }
	        }
	        else if (significand > 10f)
	        {
	            while (significand > 10f)
	            {
	                significand /= 10;
	                exponent = exponent * 1f / 10;
	            }
	        }
	        else if (significand >= 1f)
	        {
	            // nothing to with this range
	        }

	        MajorIntervalSpacing = 1;

	        // The scaled span picks a base step of 0.2, 0.5, 1 or 2, which is divided by exponent
	        // to undo the scaling; 1.32 gives 0.2 / 0.01 = 20.
	        if (significand >= 1f && significand < 1.9)
	        {
	            MajorIntervalSpacing = 0.2f / exponent;
	        }
	        else if (significand >= 1.9 && significand < 4.76)
	        {
	            MajorIntervalSpacing = 0.5f / exponent;
	        }
	        else if (significand >= 4.76 && significand < 9.52)
	        {
	            MajorIntervalSpacing = 1f / exponent;
	        }
	        else
	        {
	            MajorIntervalSpacing = 2f / exponent;
	        }
	      
	        MajorIntervalSpacing = (float) Math.Round(MajorIntervalSpacing.Value, DisplayFormat + 1);
            
	        var remainder = significandMax % MajorIntervalSpacing.Value;

	        // ExtendedMaximum is raised to a multiple of the spacing: 116 % 20 = 16, so it becomes
	        // 120, and a negative value such as -15 moves up to 0.
	        if (Math.Abs(remainder) > float.Epsilon)
	        {
	            ExtendedMaximum = remainder > 0f
	                ? significandMax + (MajorIntervalSpacing.Value - remainder)
	                : significandMax - remainder;
	        }
	        else
	        {
	            ExtendedMaximum = significandMax;
	        }

	        // A padded minimum of zero already lies on a multiple of the spacing and is used as it
	        // is.
	        if (!(Math.Abs(significandMin) > float.Epsilon))
	        {
	            ExtendedMinimum = significandMin;
	            return;
	        }

	        // The % result keeps the sign of the dividend. For a negative value, subtracting the
	        // spacing minus the absolute remainder moves it down to a multiple; a positive value
	        // subtracts the remainder. For example, -15 with spacing 20 becomes -20.
	        var minRemainder = significandMin % MajorIntervalSpacing.Value;

	        // Continuing the example, -16 % 20 = -16, so ExtendedMinimum becomes -20 and the scale
	        // runs from -20 to 120 in steps of 20.
	        if (Math.Abs(minRemainder) > float.Epsilon)
	        {
	            ExtendedMinimum = minRemainder < 0f
	                ? significandMin - (MajorIntervalSpacing.Value - Math.Abs(minRemainder))
	                : significandMin - minRemainder;
	        }
	        else
	        {
	            ExtendedMinimum = significandMin;
	        }
        }
    }
}
