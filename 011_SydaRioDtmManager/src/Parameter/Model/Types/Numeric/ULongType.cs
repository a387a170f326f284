/*
 * A ulong number type; the default constraints run from zero to ulong.MaxValue, so negative values
 * cannot occur, and the default is 0UL.
 */
namespace SydaRio.DtmManager.Parameter.Model.Types.Numeric
{
    public class ULongType : NumberType<ulong>
    {
        public static object Constraints(ulong minValue, ulong maxValue, ulong defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(ulong.MinValue, ulong.MaxValue, 0UL, nullable);
        }
    }
}
