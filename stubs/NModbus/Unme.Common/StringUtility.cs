// Stand-in for Unme.Common.StringUtility (NModbus's helpers): string checks.
namespace Unme.Common
{
    public static class StringUtility
    {
        /// <summary>True for null or an empty string.</summary>
        public static bool IsNullOrEmpty(string value) => string.IsNullOrEmpty(value);
    }
}
