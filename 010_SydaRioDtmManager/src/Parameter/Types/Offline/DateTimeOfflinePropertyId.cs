using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// Ids of the range properties of date-time offline parameters (the values of PropertyIds).
    /// </summary>
    public enum DateTimeOfflinePropertyId : ushort
    {
        MinimumValue = PropertyIds.MinimumValue,
        MaximumValue = PropertyIds.MaximumValue
    }
}
