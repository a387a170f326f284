#pragma warning disable CA1720 // Enum Value Identifier contains type name //Ble Compatibility
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    /// <summary>
    /// Enumeration with valid diagnosis for NE107
    /// </summary>
    [GeneratedCode("T4", "x")]
    public enum NE107PrimDiagStatus
    {
        /// <summary>
        /// No diagnosis
        /// </summary>
        DiagnosisNotAvailable = 0,

        /// <summary>
        /// Maintenance required
        /// </summary>
        MaintenanceRequired_NoSignal = 1,

        /// <summary>
        /// Out of Specification
        /// </summary>
        OutOfSpecification_NoSignal = 2,

        /// <summary>
        /// Function Check
        /// </summary>
        FunctionCheck_NoSignal = 3,

        /// <summary>
        /// Failure diagnosis
        /// </summary>
        Failure_NoSignal = 4,

        /// <summary>
        /// The diagnosis is disabled
        /// </summary>
        DiagnosisDisabled_NoSignal = 5,

        /// <summary>
        /// Maintenance Required (Diagnosis update available, Asset Management to be informed about diagnosis update)
        /// </summary>
        MaintenanceRequired_Signal = 0x9,

        /// <summary>
        /// Out of Specification
        /// </summary>
        OutOfSpecification_Signal = 0xA,

        /// <summary>
        /// Function Check
        /// </summary>
        FunctionCheck_Signal = 0xB,

        /// <summary>
        /// Failure diagnosis
        /// </summary>
        Failure_Signal = 0xC,

        /// <summary>
        /// The diagnosis is disabled | Diagnosis update available, Device thinks ASSET-MGMT has not yet been informed about diagnosis update
        /// To be sent by device (for backward compatibility). No actual support of device required (DD or DTM does no changes to it, simple passthrough).
        /// </summary>
        DiagnosisDisabled_Signal = 0xD,
    }

    /// <summary>
    /// Enumeration with valid diagnosis for NE107
    /// </summary>
    [GeneratedCode("T4", "x")]
    public enum NE107PrimDiagSetup
    {
        /// <summary>
        /// Maintenance required
        /// </summary>
        MaintenanceRequired = 0x1,

        /// <summary>
        /// Out of Specification
        /// </summary>
        OutOfSpecification = 0x2,

        /// <summary>
        /// Function Check
        /// </summary>
        FunctionCheck = 0x3,

        /// <summary>
        /// Failure diagnosis
        /// </summary>
        Failure = 0x4,

        /// <summary>
        /// No diagnosis
        /// </summary>
        DiagnosisDisabled = 0x5
    }

    /// <summary>
    /// Enumeration with valid diagnosis for NE107
    /// </summary>
    [GeneratedCode("T4", "x")]
    public enum NE107Status
    {
        /// <summary>
        /// No diagnosis active, Even the diagnosis setup could be disabled
        /// </summary>
        DiagnosisEnabled = 0x0,

        /// <summary>
        /// Maintenance required
        /// </summary>
        MaintenanceRequired = 0x1,

        /// <summary>
        /// Out of Specification
        /// </summary>
        OutOfSpecification = 0x2,

        /// <summary>
        /// Function Check
        /// </summary>
        FunctionCheck = 0x3,

        /// <summary>
        /// Failure diagnosis
        /// </summary>
        Failure = 0x4,

        /// <summary>
        /// No diagnosis
        /// </summary>
        DiagnosisDisabled = 0x5
    }
}
