using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    /// <summary>
    /// Declaration of the values of "NE107PrimDiagStatus" (Enumeration NE107 Primary Diagnosis Statuses) parameter.
    /// </summary>
    [GeneratedCode("T4", "x")]
    public static class NE107PrimDiagStatusValues
    {
        /// <summary>
        /// No diagnosis
        /// </summary>
        public const int DiagnosisNotAvailable = 0;

        /// <summary>
        /// Maintenance required
        /// </summary>
        public const int MaintenanceRequired_NoSignal = 1;

        /// <summary>
        /// Out of Specification
        /// </summary>
        public const int OutOfSpecification_NoSignal = 2;

        /// <summary>
        /// Function Check
        /// </summary>
        public const int FunctionCheck_NoSignal = 3;

        /// <summary>
        /// Failure diagnosis
        /// </summary>
        public const int Failure_NoSignal = 4;

        /// <summary>
        /// The diagnosis is disabled
        /// </summary>
        public const int DiagnosisDisabled_NoSignal = 5;

        /// <summary>
        /// Maintenance Required (Diagnosis update available, Asset Management to be informed about diagnosis update)
        /// </summary>
        public const int MaintenanceRequired_Signal = 0x9;

        /// <summary>
        /// Out of Specification
        /// </summary>
        public const int OutOfSpecification_Signal = 0xA;

        /// <summary>
        /// Function Check
        /// </summary>
        public const int FunctionCheck_Signal = 0xB;

        /// <summary>
        /// Failure diagnosis
        /// </summary>
        public const int Failure_Signal = 0xC;

        /// <summary>
        /// The diagnosis is disabled | Diagnosis update available, Device thinks ASSET-MGMT has not yet been informed about diagnosis update
        /// To be sent by device (for backward compatibility). No actual support of device required (DD or DTM does no changes to it, simple passthrough).
        /// </summary>
        public const int DiagnosisDisabled_Signal = 0xD;
    }
}

namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    /// <summary>
    /// Declaration of the values of "NE107PrimDiagSetup" (Enumeration NE107 Primary Diagnosis Setup) parameter.
    /// </summary>
    [GeneratedCode("T4", "x")]
    public static class NE107PrimDiagSetupValues
    {
        /// <summary>
        /// Maintenance required
        /// </summary>
        public const int MaintenanceRequired = 0x1;

        /// <summary>
        /// Out of Specification
        /// </summary>
        public const int OutOfSpecification = 0x2;

        /// <summary>
        /// Function Check
        /// </summary>
        public const int FunctionCheck = 0x3;

        /// <summary>
        /// Failure diagnosis    
        /// </summary>
        public const int Failure = 0x4;

        /// <summary>
        /// No diagnosis
        /// </summary>
        public const int DiagnosisDisabled = 0x5;
    }
}

namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    /// <summary>
    /// Declaration of the values of "NE107Status" (Enumeration NE107 Statuses) parameter.
    /// </summary>
    [GeneratedCode("T4", "x")]
    public static class NE107StatusValues
    {
        /// <summary>
        /// No diagnosis active, Even the diagnosis setup could be disabled
        /// </summary>
        public const int DiagnosisEnabled = 0x0;

        /// <summary>
        /// Maintenance required
        /// </summary>
        public const int MaintenanceRequired = 0x1;

        /// <summary>
        /// Out of Specification
        /// </summary>
        public const int OutOfSpecification = 0x2;

        /// <summary>
        /// Function Check
        /// </summary>
        public const int FunctionCheck = 0x3;

        /// <summary>
        /// Failure diagnosis    
        /// </summary>
        public const int Failure = 0x4;

        /// <summary>
        /// No diagnosis
        /// </summary>
        public const int DiagnosisDisabled = 0x5;
    }
}
