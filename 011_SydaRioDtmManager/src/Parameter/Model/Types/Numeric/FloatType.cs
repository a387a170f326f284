/*
 * A float number type whose default constraints cover float.MinValue to float.MaxValue with
 * default 0; Validate rejects infinities and NaN, because they compare outside that range.
 */
namespace SydaRio.DtmManager.Parameter.Model.Types.Numeric
{
    public class FloatType : NumberType<float>
    {
        public static object Constraints(float minValue, float maxValue, float defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(float.MinValue, float.MaxValue, 0.0f, nullable);
        }
    }
}
