using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// Ids of the range properties of unsigned int offline parameters (the values of PropertyIds).
    /// </summary>
    public enum UIntOfflinePropertyId : ushort
    {
        MinimumValue = PropertyIds.MinimumValue,
        MaximumValue = PropertyIds.MaximumValue
    }
}
