// Stand-in for Cynorix.Dtm.StatusFlag, the FDT 2 (NAMUR NE 107) status of a device (only what the parts call).
using System;
namespace Cynorix.Dtm
{
    public enum StatusFlag
    {
        Ok,
        Maintenance,
        OutOfSpecification,
        FunctionCheck,
        Failure,
        DeviceStatusDiagOnly = 8,
        DeviceStatusMaintenance = 16,
        Operate = 32,
        AnyProblemFoundDuringConfiguration = 128,
        OK = 256,
        READY = 512,
        DeviceStatusEnabled = 1024
    }
}
