// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Dtm
{

    /// <summary>Flags of a device status.</summary>
    [Flags]
    public enum StatusFlag
    {
        None = 0,
        OK = 1,
        READY = 2,
        DeviceStatusEnabled = 4,
        DeviceStatusDiagOnly = 8,
        DeviceStatusMaintenance = 16
    }
}
