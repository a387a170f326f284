/*
 * A uint number type; because uint.MinValue is 0, the default constraints run from zero to
 * uint.MaxValue, with default 0U.
 */
namespace SydaRio.DtmManager.Parameter.Model.Types.Numeric
{
    public class UIntType : NumberType<uint>
    {
        public static object Constraints(uint minValue, uint maxValue, uint defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }
        
        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(uint.MinValue, uint.MaxValue, 0U, nullable);
        }
    }
}
