namespace Firmware_Loader.Validation
{
/// <summary>
/// Result for firmware version and hardware version checks
/// </summary>
internal enum VerfiyVersionResult
{
  /// <summary>
  /// Higher, Lower and Equal use the values -1, 0 and 1 that CompareTo returns. Invalid is 2 so it
  /// never overlaps with them.
  /// </summary>
  [StringValue("Device version is higher.")]
  Higher = 1,
  [StringValue("Device version is lower.")]
  Lower = -1,
  [StringValue("Versions are equal.")]
  Equal = 0,
  [StringValue("Incompatible Versions.")]
  Invalid = 2
};
}
