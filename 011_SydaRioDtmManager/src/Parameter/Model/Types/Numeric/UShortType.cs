/*
 * A ushort number type; the cast makes 0 a ushort, and the default range is 0 to 65535, built by
 * the static helper methods.
 */
namespace SydaRio.DtmManager.Parameter.Model.Types.Numeric
{
    public class UShortType : NumberType<ushort>
    {
        public static object Constraints(ushort minValue, ushort maxValue, ushort defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(ushort.MinValue, ushort.MaxValue, (ushort) 0, nullable);
        }
    }
}
