/*
 * A long number type; the helpers wrap bounds in constraints, and DefaultConstraints spans the
 * whole long range with default 0L.
 */
namespace SydaRio.DtmManager.Parameter.Model.Types.Numeric
{
    public class LongType : NumberType<long>
    {
        public static object Constraints(long minValue, long maxValue, long defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(long.MinValue, long.MaxValue, 0L, nullable);
        }
    }
}
