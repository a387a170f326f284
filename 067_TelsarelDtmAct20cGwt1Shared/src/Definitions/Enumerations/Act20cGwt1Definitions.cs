using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations
{
 //
 // Summary:
 //     PARAM_IVAR_IPv4_ADDRESS_ASSIGNMENT_MODE
 [GeneratedCode("T4","x")]
 public enum IPv4AddressAssignmentModes
 {
  Static,
  DynamicDHCP,
 }

 [GeneratedCode("T4","x")]
 public static class IPv4AddressAssignmentModesValues
 {
  public const int Static = 0;
  public const int DynamicDHCP = 1;
 }

 //
 // Summary:
 //     Enum of supported LED status states
 [GeneratedCode("T4","x")]
 public enum LEDStatus
 {
  Off = 0,
  PermanentRed = 1,
  PermanentGreen = 2,
  RedBlinking = 5,
  RedGreenBlinking = 7,
  RedFlashing = 9,
 }

 [GeneratedCode("T4","x")]
 public static class LEDStatusValues
 {
  public const int Off = 0;
  public const int PermanentRed = 1;
  public const int PermanentGreen = 2;
  public const int RedBlinking = 5;
  public const int RedGreenBlinking = 7;
  public const int RedFlashing = 9;
 }

 //
 // Summary:
 //     VAR_DIAGNOSIS_STATUS_CC_DEV
 [GeneratedCode("T4","x")]
 public enum NE107CCDeviceStatus
 {
  DiagnosisEnabled,
  MaintenanceRequired,
  OutOfSpecification,
  FunctionCheck,
  Failure,
  DiagnosisDisabled,
  AddressSlotUnused,
  MissingCCDevice,
  InvalidCCDevice,
  NewCCDevice,
  DuplicateAddress,
 }

 [GeneratedCode("T4","x")]
 public static class NE107CCDeviceStatusValues
 {
  public const int DiagnosisEnabled = 0;
  public const int MaintenanceRequired = 1;
  public const int OutOfSpecification = 2;
  public const int FunctionCheck = 3;
  public const int Failure = 4;
  public const int DiagnosisDisabled = 5;
  public const int AddressSlotUnused = 6;
  public const int MissingCCDevice = 7;
  public const int InvalidCCDevice = 8;
  public const int NewCCDevice = 9;
  public const int DuplicateAddress = 10;
 }

 //
 // Summary:
 //     PARAM_IVAR_DIAG_SETUP_PRIM_DIAG
 [GeneratedCode("T4","x")]
 public enum NE107PrimDiagSetup
 {
  MaintenanceRequired = 1,
  OutOfSpecification,
  FunctionCheck,
  Failure,
  DiagnosisDisabled,
 }

 [GeneratedCode("T4","x")]
 public static class NE107PrimDiagSetupValues
 {
  public const int MaintenanceRequired = 1;
  public const int OutOfSpecification = 2;
  public const int FunctionCheck = 3;
  public const int Failure = 4;
  public const int DiagnosisDisabled = 5;
 }

 //
 // Summary:
 //     VAR_DIAGNOSIS_STATUS_PRIM_DIAG
 [GeneratedCode("T4","x")]
 public enum NE107PrimDiagStatus
 {
  DiagnosisNotAvailable = 0,
  MaintenanceRequired_NoSignal,
  OutOfSpecification_NoSignal,
  FunctionCheck_NoSignal,
  Failure_NoSignal,
  DiagnosisDisabled_NoSignal,
  MaintenanceRequired_Signal = 9,
  OutOfSpecification_Signal,
  FunctionCheck_Signal,
  Failure_Signal,
  DiagnosisDisabled_Signal,
 }

 [GeneratedCode("T4","x")]
 public static class NE107PrimDiagStatusValues
 {
  public const int DiagnosisNotAvailable = 0;
  public const int MaintenanceRequired_NoSignal = 1;
  public const int OutOfSpecification_NoSignal = 2;
  public const int FunctionCheck_NoSignal = 3;
  public const int Failure_NoSignal = 4;
  public const int DiagnosisDisabled_NoSignal = 5;
  public const int MaintenanceRequired_Signal = 9;
  public const int OutOfSpecification_Signal = 10;
  public const int FunctionCheck_Signal = 11;
  public const int Failure_Signal = 12;
  public const int DiagnosisDisabled_Signal = 13;
 }

 //
 // Summary:
 //     VAR_DIAGNOSIS_STATUS_MODULE
 [GeneratedCode("T4","x")]
 public enum NE107Status
 {
  DiagnosisEnabled,
  MaintenanceRequired,
  OutOfSpecification,
  FunctionCheck,
  Failure,
  DiagnosisDisabled,
 }

 [GeneratedCode("T4","x")]
 public static class NE107StatusValues
 {
  public const int DiagnosisEnabled = 0;
  public const int MaintenanceRequired = 1;
  public const int OutOfSpecification = 2;
  public const int FunctionCheck = 3;
  public const int Failure = 4;
  public const int DiagnosisDisabled = 5;
 }

 //
 // Summary:
 //     Values PARAM_IVAR_PROCESS_VALUE_DATA_FORMAT
 [GeneratedCode("T4","x")]
 public enum ProcessValueDataFormats
 {
  TypeS7,
  Type20000,
 }

 [GeneratedCode("T4","x")]
 public static class ProcessValueDataFormatsValues
 {
  public const int TypeS7 = 0;
  public const int Type20000 = 1;
 }

}
namespace Telsarel.Dtm.Act20cGwt1.Shared.Messages
{
 //
 // Summary:
 //     Enum of firmware update commands to send to the device
 public enum FirmwareUpdateCommands
 {
  DownloadFilePath = 1,
  UploadSoftwareVersion,
  StartUpdate,
  UploadFinished,
  Finish,
  InvalidImageFile = 7,
  CommunicationError,
 }

 [Flags]
 public enum RestoreFactoryDefaultsOptions
 {
  None = 0,
  AllSettingsExceptNetwork = 1,
  NetworkSettings = 2,
  AllSettings = 3,
 }
}
