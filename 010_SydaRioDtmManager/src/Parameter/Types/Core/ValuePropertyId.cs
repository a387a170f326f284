namespace SydaRio.DtmManager.Parameter.Types.Core
{
    /// <summary>
    /// Ids of a value parameter's value properties; the shared ones have the values of PropertyIds.
    /// </summary>
    public enum ValuePropertyId : ushort
    {
        Value = PropertyIds.Value,
        DefaultValue = PropertyIds.DefaultValue,
        DistinctValues = PropertyIds.DistinctValues,
        MinimumValue = PropertyIds.MinimumValue,
        MaximumValue = PropertyIds.MaximumValue,
        MinimumExclusive = 25,
        MaximumExclusive = 26,
        InstanceId = 27
    }
}
