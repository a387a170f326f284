/*
 * A short number type; the helpers build constraints, and the default range covers all shorts,
 * -32768 to 32767, with default 0.
 */
namespace SydaRio.DtmManager.Parameter.Model.Types.Numeric
{
    public class ShortType : NumberType<short>
    {
        public static object Constraints(short minValue, short maxValue, short defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(short.MinValue, short.MaxValue, 0, nullable);
        }
    }
}
