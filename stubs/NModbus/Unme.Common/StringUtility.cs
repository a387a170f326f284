// Stand-in for Unme.Common.StringUtility (NModbus's helpers): string checks.
namespace Unme.Common
{
    public static class StringUtility
    {
        /// <summary>True for null or an empty string (callable as an extension method).</summary>
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);
    }
}
