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
        None = 0,
        OK = 1,
        READY = 2,
        DeviceStatusEnabled = 4,
        DeviceStatusDiagOnly = 8,
        DeviceStatusMaintenance = 16,
        Operate = 32,
        MaintenanceRequired = 64,
        StatusOk = Ok,
        WarningNotification = Maintenance,
        ErrorNotification = Failure,
        NotInLimit = OutOfSpecification,
        AnyProblemFoundDuringConfiguration = 128
    }
}
