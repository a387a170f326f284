/*
 * An int number type; its static helpers build constraints, and the default range is the full int
 * range with default value 0.
 */
namespace SydaRio.DtmManager.Parameter.Model.Types.Numeric
{
    public class IntType : NumberType<int>
    {
        public static object Constraints(int minValue, int maxValue, int defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(int.MinValue, int.MaxValue, 0, nullable);
        }
    }
}
