using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    /// <summary>
    /// Ids of the range properties of unsigned int online parameters (the values of PropertyIds).
    /// </summary>
    public enum UIntOnlinePropertyId : ushort
    {
        MinimumValue = PropertyIds.MinimumValue,
        MaximumValue = PropertyIds.MaximumValue
    }
}
