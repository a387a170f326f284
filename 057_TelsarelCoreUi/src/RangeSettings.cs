/*
 * Describes an axis range and derives display limits from it. The constructor stores the four
 * inputs and at once runs CalculateExtendedLimitsAndMajorInterval, which widens the range, picks a
 * round major tick spacing, and snaps ExtendedMinimum and ExtendedMaximum onto multiples of that
 * spacing. Changing the settable inputs later leaves the derived values as they were until that
 * method is called again.
 */
using System;
using static Telsarel.Core.Shared.Extensions;

namespace Telsarel.Core.Ui
{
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

		/// <summary>
		/// The Maximum of the Range with the extension.
		/// </summary>
		public float ExtendedMaximum { get; private set; }
		/// <summary>
		/// The Minimum of the Range with the extension
		/// </summary>
		public float ExtendedMinimum { get; private set; }
		/// <summary>
		/// The iterval spacing of the Major Ticks.
		/// </summary>
		public float? MajorIntervalSpacing { get; private set; }
		/// <summary>
		/// The number of minor intervals betweend two major intervals.
		/// </summary>
		public int NumOfMinorIntervals { get; set; } = 5;

		/// <summary>
		/// Only the input settings take part in equality; the derived limits, the spacing and
		/// NumOfMinorIntervals are ignored.
		/// </summary>
		public override bool Equals(object obj)
		{
			var s = obj as RangeSettings;
			if (s != null &&
				s.Minimum.EqualTo(Minimum) &&
				s.Maximum.EqualTo(Maximum) &&
				s.ExtensionWidthFactor.EqualTo(ExtensionWidthFactor) &&
				s.DisplayFormat.EqualTo(DisplayFormat) &&
				s.DisplayFormat.EqualTo(DisplayFormat))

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
			// Pads each side by the span times ExtensionWidthFactor: min 90, max 100 and factor 0
			// give no padding, while factor 0.1 on 0..100 gives -10..110.
			var width = System.Math.Abs(Maximum - Minimum) * ExtensionWidthFactor;
			var extendedMinimum = ExtendedMinimum = Minimum - width;
			var extendedMaximum = ExtendedMaximum = Maximum + width;

			// An empty or inverted extended range gets no tick spacing, and the extended limits
			// keep the padded values assigned just above.
			if (extendedMaximum.EqualTo(extendedMinimum) || extendedMaximum < extendedMinimum)
			{
				MajorIntervalSpacing = null;
				return;
			}
			float tempMin = 0, tempMax = 0, numOfMajorIntervals;
			// If the span exceeds a sixth of the top, the axis starts at 0; otherwise the bottom
			// drops by half the span. The top gets 5% headroom. For 90..100 the span 10 is under
			// 16.67, so the result is 85..100.5.
			if (extendedMaximum >= 0 && extendedMinimum >= 0) //positive values only
			{
				tempMin = (extendedMaximum - extendedMinimum) > (0.1667 * extendedMaximum)
					? 0
					: extendedMinimum - ((extendedMaximum - extendedMinimum) / 2f);

				tempMax = extendedMaximum + (0.05f * (extendedMaximum - extendedMinimum));

			}
			else if (extendedMaximum < 0 && extendedMinimum < 0) //negative values only
			{
				// This mirrors the positive case: the bottom gets 5% extra, and the top is 0
				// unless the span is small next to |min|, in which case the top rises by half the
				// span.
				tempMin = extendedMinimum + (0.05f * (extendedMinimum - extendedMaximum));
				tempMax = (extendedMaximum - extendedMinimum) > (0.1667 * System.Math.Abs(extendedMinimum))
					? 0
					: extendedMaximum - ((extendedMinimum - extendedMaximum) / 2f);
			}
			else if (extendedMinimum < 0 && extendedMaximum >= 0) //positive and negative values
			{
				// When the range spans zero, each side is simply padded by 5% of the span.
				tempMin = extendedMinimum + (0.05f * (extendedMinimum - extendedMaximum));
				tempMax = extendedMaximum + (0.05f * (extendedMaximum - extendedMinimum));
			}




			// The padded span is scaled by powers of ten into roughly 1..10, and tempx records the
			// factor: a span of 15.5 becomes 1.55 with tempx 0.1, and a span of 0.3 becomes 3 with
			// tempx 10.
			numOfMajorIntervals = tempMax - tempMin;
			float tempx = 1;

			if (numOfMajorIntervals > 0 && numOfMajorIntervals < 1)
			{
				while (numOfMajorIntervals < 1)
				{
					tempx *= 10;
					numOfMajorIntervals *= 10;
				}
			}
			else if (numOfMajorIntervals > 10)
			{
				while (numOfMajorIntervals > 10)
				{
					tempx = (tempx * 1) / 10;
					numOfMajorIntervals /= 10;
				}
			}


			// The scaled span picks the step: under 1.9 gives 0.2, under 4.76 gives 0.5, under
			// 9.52 gives 1, and anything larger gives 2, each divided by tempx. Thus 1.55 with
			// tempx 0.1 gives 0.2 / 0.1 = 2.
			MajorIntervalSpacing = 1;
			if ((numOfMajorIntervals >= 1) && numOfMajorIntervals < 1.9)
			{
				MajorIntervalSpacing = 0.2f / (float)tempx;
			}
			else if ((numOfMajorIntervals >= 1.9) && (numOfMajorIntervals < 4.76))
			{
				MajorIntervalSpacing = 0.5f / (float)tempx;
			}
			else if (numOfMajorIntervals >= (4.76) && numOfMajorIntervals < (9.52))
			{
				MajorIntervalSpacing = 1f / (float)tempx;
			}
			else
			{
				MajorIntervalSpacing = 2f / (float)tempx;
			}
			// The spacing is rounded to DisplayFormat + 1 decimal places, so it matches the
			// precision used for display.
			MajorIntervalSpacing = (float)System.Math.Round(MajorIntervalSpacing.Value, DisplayFormat + 1);


			// ExtendedMaximum rises to the next multiple of the spacing at or above tempMax: 100.5
			// with spacing 2 leaves remainder 0.5 and becomes 102. For -5 the remainder is -1, and
			// subtracting it gives -4.
			var lastValueBeforeMax = tempMax;
			var remainder = lastValueBeforeMax % MajorIntervalSpacing.Value;

			if (System.Math.Abs(remainder) > float.Epsilon)
			{
				ExtendedMaximum = (float)(lastValueBeforeMax + (remainder > 0 ? MajorIntervalSpacing.Value - remainder : -remainder));
			}
			else
			{
				ExtendedMaximum = tempMax;
			}

			// A zero tempMin stays 0; otherwise ExtendedMinimum drops to the next multiple at or
			// below it. For example, 85 with spacing 2 has remainder 1 and becomes 84, while -5.5
			// has remainder -1.5 and becomes -5.5 - 0.5 = -6.
			if (Math.Abs(tempMin) > float.Epsilon)
			{
				var lastValueAfterMin = tempMin;
				var minRemainder = lastValueAfterMin % MajorIntervalSpacing.Value;

				if (Math.Abs(minRemainder) > float.Epsilon)
				{
					ExtendedMinimum = (float)(lastValueAfterMin - (minRemainder > 0 ? minRemainder : MajorIntervalSpacing.Value + minRemainder));
				}
				else
				{
					ExtendedMinimum = tempMin;
				}
			}

			else
			{
				ExtendedMinimum = tempMin;
			}
		}
	}
}
