/*
 * Checks that RangeSettings widens a narrow range to limits that fall on multiples of its tick
 * spacing, and that a mirrored negative range gets mirrored limits.
 */
using Telsarel.Dtm.Common.Gui.Controls;
using Xunit;

namespace Telsarel.Dtm.Common.Tests
{
    public class RangeSettingsTests
    {
        [Fact]
        public void NarrowRangesGetLimitsOnMultiplesOfTheTickSpacing()
        {
            // 101..108 pads to 97.5..108.35 with spacing 2; -108..-101 is its mirror image.
            var positive = new RangeSettings(101f, 108f, 0f, 1);
            Assert.Equal(2f, positive.MajorIntervalSpacing.Value, 3);
            // The padded 97.5 rounds down to the multiple of 2 below it, 96, and 108.35 rounds up
            // to 110.
            Assert.Equal(96f, positive.ExtendedMinimum, 3);
            Assert.Equal(110f, positive.ExtendedMaximum, 3);

            var negative = new RangeSettings(-108f, -101f, 0f, 1);
            Assert.Equal(2f, negative.MajorIntervalSpacing.Value, 3);
            // The negative range mirrors this: -108.35 rounds down to -110 and -97.5 rounds up to
            // -96.
            Assert.Equal(-110f, negative.ExtendedMinimum, 3);
            Assert.Equal(-96f, negative.ExtendedMaximum, 3);
        }
    }
}
