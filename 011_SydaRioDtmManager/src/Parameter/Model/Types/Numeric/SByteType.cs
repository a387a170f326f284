/*
 * An sbyte number type; the literal 0 converts to sbyte as a constant, and the default range is
 * -128 to 127.
 */
namespace SydaRio.DtmManager.Parameter.Model.Types.Numeric
{
    public class SByteType : NumberType<sbyte>
    {
        public static object Constraints(sbyte minValue, sbyte maxValue, sbyte defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(sbyte.MinValue, sbyte.MaxValue, 0, nullable);
        }
    }
}
