using System.Globalization;

namespace ACT20MParameterInput.Tools
{
    /// <summary>
    /// Conversions of the texts the DTM delivers.
    /// </summary>
    internal static class Conv
    {
        /// <summary>
        /// The number in the text (the DTM writes invariant culture; the current culture is tried
        /// next), or defaultValue when the text holds none.
        /// </summary>
        public static double ToDouble(string text, double defaultValue)
        {
            double value;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                || double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                return value;
            }

            return defaultValue;
        }
    }
}
