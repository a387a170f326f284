/*
 * Holds the settings, process values and diagnostic data of a four-channel analog input module as
 * properties. Each property is tied to an entry of the data model, which the constructor loads
 * from resources. Every setter stores its value through OnPropertyChanged on a private backing
 * field. CustomProcessing takes the name of a changed property and switches on it. A change of
 * ActiveDeviceType swaps the device description. A change to either scan address of a channel
 * re-checks that channel's start/end pair and sets error texts on both entries. A change to a
 * channel's raw word, data format or measurement range recomputes that channel's scaled analog
 * value and pushes it as formatted text into the matching CoreDataProperties entry.
 */
using System;
using System.Linq;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Attributes;
using Telsarel.Core.Shared;
using Telsarel.HartMasterGtw.Dtm.DataAccess.Properties;

namespace Telsarel.HartMasterGtw.Dtm.DataAccess
{
    /// <summary>
    /// CoreParameterData is given this class as its own type argument. The members used here but
    /// not declared here come from that base: OnPropertyChanged, CoreDataProperties, DataModel,
    /// ActiveDeviceType and the CustomProcessing hook.
    /// </summary>
    public class HartMasterGtwData: CoreParameterData<HartMasterGtwData>
    {
        #region Private Fields
        /// <summary>
        /// These module-wide settings are only stored and notified through their properties.
        /// CustomProcessing has no case for any of them.
        /// </summary>
        private ushort _frequencySuppression;
        private ushort _hartAutoRecover;
        private ushort _hartRetryFactor;
        private ushort _hartStartupTime;

        /// <summary>
        /// This is the channel 0 configuration. _ch0DataFormat and _ch0DiagMeasRange choose how the
        /// channel 0 analog value is scaled. _ch0ScanStartAddress and _ch0ScanEndAddress form a
        /// pair that CustomProcessing requires to be strictly increasing. The remaining diagnosis
        /// fields here are stored and take part in no derived logic.
        /// </summary>
        private ushort _ch0DataFormat;
        private ushort _ch0Diagnosis;
        private ushort _ch0DiagShortCircuit;
        private ushort _ch0DiagLineBreak;
        private ushort _ch0DiagHart;
        private ushort _ch0DiagMeasRange;
        private ushort _ch0ScanStartAddress;
        private ushort _ch0ScanEndAddress;

        /// <summary>
        /// This is the channel 1 configuration, with the same layout and roles as channel 0. Its
        /// data format and measurement range drive channel 1 scaling, and its scan addresses are
        /// checked against each other.
        /// </summary>
        private ushort _ch1DataFormat;
        private ushort _ch1Diagnosis;
        private ushort _ch1DiagShortCircuit;
        private ushort _ch1DiagLineBreak;
        private ushort _ch1DiagHart;
        private ushort _ch1DiagMeasRange;
        private ushort _ch1ScanStartAddress;
        private ushort _ch1ScanEndAddress;

        /// <summary>
        /// This is the channel 2 configuration, laid out like channel 0. Only its format, range and
        /// scan address fields are read by CustomProcessing.
        /// </summary>
        private ushort _ch2DataFormat;
        private ushort _ch2Diagnosis;
        private ushort _ch2DiagShortCircuit;
        private ushort _ch2DiagLineBreak;
        private ushort _ch2DiagHart;
        private ushort _ch2DiagMeasRange;
        private ushort _ch2ScanStartAddress;
        private ushort _ch2ScanEndAddress;
        
        /// <summary>
        /// This is the channel 3 configuration, laid out like channel 0. Only its format, range and
        /// scan address fields are read by CustomProcessing.
        /// </summary>
        private ushort _ch3DataFormat;
        private ushort _ch3Diagnosis;
        private ushort _ch3DiagShortCircuit;
        private ushort _ch3DiagLineBreak;
        private ushort _ch3DiagHart;
        private ushort _ch3DiagMeasRange;
        private ushort _ch3ScanStartAddress;
        private ushort _ch3ScanEndAddress;

        /// <summary>
        /// _ch0AnalogInput is derived rather than taken as input. CustomProcessing overwrites it
        /// from the signed raw word _ch0AnalogInputWord whenever the word, data format or
        /// measurement range of channel 0 changes. It writes the field directly, not through the
        /// property setter.
        /// </summary>
        private float _ch0AnalogInput;
        private short _ch0AnalogInputWord;

        /// <summary>
        /// This is the derived value and raw word for channel 1, kept in step by the channel 1 case
        /// of CustomProcessing.
        /// </summary>
        private float _ch1AnalogInput;
        private short _ch1AnalogInputWord;

        /// <summary>
        /// This is the derived value and raw word for channel 2, kept in step by the channel 2 case
        /// of CustomProcessing.
        /// </summary>
        private float _ch2AnalogInput;
        private short _ch2AnalogInputWord;

        /// <summary>
        /// This is the derived value and raw word for channel 3, kept in step by the channel 3 case
        /// of CustomProcessing.
        /// </summary>
        private float _ch3AnalogInput;
        private short _ch3AnalogInputWord;

        /// <summary>
        /// These module-level status flags are stored as delivered. None of them is read by
        /// CustomProcessing, so they carry no cross-field rules.
        /// </summary>
        private bool _diagstatusModuleerror;
        private bool _diagstatusInternalerror;
        private bool _diagstatusExternalerror;
        private bool _diagstatusChannelerror;
        private bool _diagstatusError;
        private bool _diagstatusPowerSupplyFault;
        private bool _diagstatusParameterError;
        /// <summary>
        /// The byte fields in this group hold descriptor values exactly as set. No range check is
        /// made on them here.
        /// </summary>
        private byte _diagnosisModuleType;
        private bool _diagnosisChannelInfoAvailable;
        private bool _diagstatusInternalFifoFull;
        private byte _diagnosisChannelType;
        private byte _diagnosisBitsPerchannel;
        private byte _diagnosisChannelsPerModule;
        /// <summary>
        /// There is one summary error flag per channel. It is kept apart from the detailed
        /// per-channel flags that follow and is not computed from them.
        /// </summary>
        private bool _diagstatusCh0error;
        private bool _diagstatusCh1error;
        private bool _diagstatusCh2error;
        private bool _diagstatusCh3error;

        /// <summary>
        /// These are the detailed diagnostic flags for channel 0. The same seven flags repeat for
        /// channels 1 to 3, and all are plain storage.
        /// </summary>
        private bool _diagstatusParamerrch0;
        private bool _diagstatusOverloaderrch0;
        private bool _diagstatusExtshortcircuiterrch0;
        private bool _diagstatusLinebreaksignalch0;
        private bool _diagstatusHartDiagnosticch0;
        private bool _diagstatusLowerlimitexceededch0;
        private bool _diagstatusUpperlimitexceededch0;

        /// <summary>
        /// These are the detailed diagnostic flags for channel 1, mirroring channel 0.
        /// </summary>
        private bool _diagstatusParamerrch1;
        private bool _diagstatusOverloaderrch1;
        private bool _diagstatusExtshortcircuiterrch1;
        private bool _diagstatusLinebreaksignalch1;
        private bool _diagstatusHartDiagnosticch1;
        private bool _diagstatusLowerlimitexceededch1;
        private bool _diagstatusUpperlimitexceededch1;

        /// <summary>
        /// These are the detailed diagnostic flags for channel 2, mirroring channel 0.
        /// </summary>
        private bool _diagstatusParamerrch2;
        private bool _diagstatusOverloaderrch2;
        private bool _diagstatusExtshortcircuiterrch2;
        private bool _diagstatusLinebreaksignalch2;
        private bool _diagstatusHartDiagnosticch2;
        private bool _diagstatusLowerlimitexceededch2;
        private bool _diagstatusUpperlimitexceededch2;

        /// <summary>
        /// These are the detailed diagnostic flags for channel 3, mirroring channel 0.
        /// </summary>
        private bool _diagstatusParamerrch3;
        private bool _diagstatusOverloaderrch3;
        private bool _diagstatusExtshortcircuiterrch3;
        private bool _diagstatusLinebreaksignalch3;
        private bool _diagstatusHartDiagnosticch3;
        private bool _diagstatusLowerlimitexceededch3;
        private bool _diagstatusUpperlimitexceededch3;

        #region Data Item: Module Information DataType:String
        //Data Item: Module ID
        private string _moduleId;

        // Data Item: Module Name 
        private string _moduleName;

        // Data Item: Module Order Number
        private string _moduleOrderNumber;

        // Data Item: Module Serial Number
        private string _moduleSerialNumber;

        // Data Item: Module  Hardware Version
        private string _moduleHardwareVersion;

        // Data Item: Module  Firmware Version
        private string _moduleFirmwareVersion;

        // Data Item: Module  MxFile Version
        private string _moduleMxFileVersion;
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// DataModel is taken from resources.
        ///</summary>
        public HartMasterGtwData(): base(Resources.DataModel)
        { }

        #endregion

        #region Public Properties

        


        #region Data Item: Module Information DataType:String
        //Data Item: Module ID

        [DataItem("di_module_id")]
        public string ModuleId
        {
            // Identification strings are stored as given. No check for null or empty text is made
            // here, so a null value is simply kept.
            get => _moduleId;
            set => OnPropertyChanged(ref _moduleId, value);
        }

        // Data Item: Module Name 
        [DataItem("di_module_name")]
        public string ModuleName
        {
            // Like the other identification strings, the module name has no case in
            // CustomProcessing.
            get => _moduleName;
            set => OnPropertyChanged(ref _moduleName, value);
        }

        // Data Item: Module Order Number

        [DataItem("di_module_ordernumber")]
        public string ModuleOrderNumber
        {
            get => _moduleOrderNumber;
            set => OnPropertyChanged(ref _moduleOrderNumber, value);
        }

        // Data Item: Module Serial Number
        [DataItem("di_module_serialnumber")]
        public string ModuleSerialNumber
        {
            get => _moduleSerialNumber;
            set => OnPropertyChanged(ref _moduleSerialNumber, value);
        }

        // Data Item: Module  Hardware Version

        [DataItem("di_module_hardwareversion")]
        public string ModuleHardwareVersion
        {
            get => _moduleHardwareVersion;
            set => OnPropertyChanged(ref _moduleHardwareVersion, value);
        }

        // Data Item: Module  Firmware Version

        [DataItem("di_module_firmwareversion")]
        public string ModuleFirmwareVersion
        {
            get => _moduleFirmwareVersion;
            set => OnPropertyChanged(ref _moduleFirmwareVersion, value);
        }

        // Data Item: Module  MxFile Version

        [DataItem("di_module_mxfileversion")]
        public string ModuleMxFileVersion
        {
            get => _moduleMxFileVersion;
            set => OnPropertyChanged(ref _moduleMxFileVersion, value);
        }
        #endregion


        /// <summary>
        /// The DataItem key is a separate string constant from the property name. Renaming the
        /// property leaves the key, and therefore the data-model entry it names, unchanged.
        /// </summary>
        [DataItem("di_freq_supression")]
        public ushort FrequencySuppression
        {
            get => _frequencySuppression;
            set => OnPropertyChanged(ref _frequencySuppression, value);
        }

        /// <summary>
        /// The value is stored as an unsigned 16-bit number. No range is enforced in this class, so
        /// any value from 0 to 65535 is accepted.
        /// </summary>
        [DataItem("di_hart_autorecover")]
        public ushort HartAutoRecover
        {
            get => _hartAutoRecover;
            set => OnPropertyChanged(ref _hartAutoRecover, value);
        }

        /// <summary>
        /// Like the other module-wide settings, this one is only stored and notified.
        /// </summary>
        [DataItem("di_hart_retry_factor")]
        public ushort HartRetryFactor
        {
            get => _hartRetryFactor;
            set => OnPropertyChanged(ref _hartRetryFactor, value);
        }

        /// <summary>
        /// The property is named HartStartUpTime while its field is _hartStartupTime. No switch
        /// case refers to either name, so the spelling difference changes no behaviour.
        /// </summary>
        [DataItem("di_hart_startup_time")]
        public ushort HartStartUpTime
        {
            get => _hartStartupTime;
            set => OnPropertyChanged(ref _hartStartupTime, value);
        }

        /// <summary>
        /// CustomProcessing reads the data format as a selector. With 0 the scaling divides by
        /// 16384, with 1 it divides by 27648, and with any other value Ch0AnalogInput becomes a
        /// plain copy of the raw word. Setting it triggers a recomputation.
        /// </summary>
        [DataItem("di_ch0_data_format")]
        public ushort Ch0DataFormat
        {
            get => _ch0DataFormat;
            set => OnPropertyChanged(ref _ch0DataFormat, value);
        }

        /// <summary>
        /// This value is stored only. It does not enter the scaling or the address check.
        /// </summary>
        [DataItem("di_ch0_diag")]
        public ushort Ch0Diagnosis
        {
            get => _ch0Diagnosis;
            set => OnPropertyChanged(ref _ch0Diagnosis, value);
        }

        /// <summary>
        /// This short-circuit setting is stored only and has no rule attached in this class.
        /// </summary>
        [DataItem("di_ch0_diag_shortcir")]
        public ushort Ch0DiagShortCircuit
        {
            get => _ch0DiagShortCircuit;
            set => OnPropertyChanged(ref _ch0DiagShortCircuit, value);
        }

        /// <summary>
        /// The property name Ch0DiagnosisLineBreak differs from the field name _ch0DiagLineBreak.
        /// Neither is referenced by CustomProcessing.
        /// </summary>
        [DataItem("di_ch0_diag_linebreak")]
        public ushort Ch0DiagnosisLineBreak
        {
            get => _ch0DiagLineBreak;
            set => OnPropertyChanged(ref _ch0DiagLineBreak, value);
        }

        /// <summary>
        /// This value is stored only, with no derived logic.
        /// </summary>
        [DataItem("di_ch0_diag_hart")]
        public ushort Ch0DiagHart
        {
            get => _ch0DiagHart;
            set => OnPropertyChanged(ref _ch0DiagHart, value);
        }

        /// <summary>
        /// The measurement range selects the scaling formula. Value 0 picks the formula without
        /// offset, values 1 to 3 pick the one with a +4 offset, and 4 or above makes the result a
        /// plain copy of the raw word. CustomProcessing matches the property name
        /// "Ch0DiagMeasurementRange", not the field name.
        /// </summary>
        [DataItem("di_ch0_measurement_range")]
        public ushort Ch0DiagMeasurementRange
        {
            get => _ch0DiagMeasRange;
            set => OnPropertyChanged(ref _ch0DiagMeasRange, value);
        }

        /// <summary>
        /// The start address is validated against Ch0ScanEndAddress in CustomProcessing. The case
        /// labels there are these property names written as string literals, so renaming a property
        /// means changing the literal too, or the check no longer runs.
        /// </summary>
        [DataItem("di_ch0_scan_start_add")]
        public ushort Ch0ScanStartAddress
        {
            get => _ch0ScanStartAddress;
            set => OnPropertyChanged(ref _ch0ScanStartAddress, value);
        }

        /// <summary>
        /// The end address must be strictly greater than Ch0ScanStartAddress. Equal values are
        /// reported as an error.
        /// </summary>
        [DataItem("di_ch0_scan_end_add")]
        public ushort Ch0ScanEndAddress
        {
            get => _ch0ScanEndAddress;
            set => OnPropertyChanged(ref _ch0ScanEndAddress, value);
        }

        /// <summary>
        /// This setter exists, but CustomProcessing assigns _ch0AnalogInput directly. A value set
        /// here is replaced at the next change of the word, format or range.
        /// </summary>
        [DataItem("di_ch0_AnalogInput")]
        public float Ch0AnalogInput
        {
            get => _ch0AnalogInput;
            set => OnPropertyChanged(ref _ch0AnalogInput, value);
        }

        /// <summary>
        /// The raw signed word is one of three triggers for recomputing Ch0AnalogInput. For
        /// example, 27648 with format 1 and range 1 gives 20.
        /// </summary>
        [DataItem("di_ch0_AnalogInput_word")]
        public short Ch0AnalogInputWord
        {
            get => _ch0AnalogInputWord;
            set => OnPropertyChanged(ref _ch0AnalogInputWord, value);
        }

        /// <summary>
        /// This is the channel 1 selector between the 16384 and 27648 divisors. Any value other
        /// than 0 or 1 yields the raw word unscaled.
        /// </summary>
        [DataItem("di_ch1_data_format")]
        public ushort Ch1DataFormat
        {
            get => _ch1DataFormat;
            set => OnPropertyChanged(ref _ch1DataFormat, value);
        }

        /// <summary>
        /// This is a stored channel 1 setting, not used in any rule here.
        /// </summary>
        [DataItem("di_ch1_diag")]
        public ushort Ch1Diagnosis
        {
            get => _ch1Diagnosis;
            set => OnPropertyChanged(ref _ch1Diagnosis, value);
        }

        /// <summary>
        /// This is a stored channel 1 setting, not used in any rule here.
        /// </summary>
        [DataItem("di_ch1_diag_shortcir")]
        public ushort Ch1DiagShortCircuit
        {
            get => _ch1DiagShortCircuit;
            set => OnPropertyChanged(ref _ch1DiagShortCircuit, value);
        }

        /// <summary>
        /// This is a stored channel 1 setting, not used in any rule here.
        /// </summary>
        [DataItem("di_ch1_diag_linebreak")]
        public ushort Ch1DiagnosisLineBreak
        {
            get => _ch1DiagLineBreak;
            set => OnPropertyChanged(ref _ch1DiagLineBreak, value);
        }

        /// <summary>
        /// This is a stored channel 1 setting, not used in any rule here.
        /// </summary>
        [DataItem("di_ch1_diag_hart")]
        public ushort Ch1DiagHart
        {
            get => _ch1DiagHart;
            set => OnPropertyChanged(ref _ch1DiagHart, value);
        }

        /// <summary>
        /// This is the channel 1 range selector. Value 0 means no offset, 1 to 3 means a +4 offset,
        /// and anything else yields the raw word.
        /// </summary>
        [DataItem("di_ch1_measurement_range")]
        public ushort Ch1DiagMeasurementRange
        {
            get => _ch1DiagMeasRange;
            set => OnPropertyChanged(ref _ch1DiagMeasRange, value);
        }

        /// <summary>
        /// This forms a pair with Ch1ScanEndAddress. CustomProcessing flags the pair whenever start
        /// is greater than or equal to end.
        /// </summary>
        [DataItem("di_ch1_scan_start_add")]
        public ushort Ch1ScanStartAddress
        {
            get => _ch1ScanStartAddress;
            set => OnPropertyChanged(ref _ch1ScanStartAddress, value);
        }

        /// <summary>
        /// The end address must exceed Ch1ScanStartAddress. The check is skipped while either
        /// address has failed its own validation.
        /// </summary>
        [DataItem("di_ch1_scan_end_add")]
        public ushort Ch1ScanEndAddress
        {
            get => _ch1ScanEndAddress;
            set => OnPropertyChanged(ref _ch1ScanEndAddress, value);
        }

        /// <summary>
        /// This value is recomputed by CustomProcessing straight into the backing field, so this
        /// setter is not on that path.
        /// </summary>
        [DataItem("di_ch1_AnalogInput")]
        public float Ch1AnalogInput
        {
            get => _ch1AnalogInput;
            set => OnPropertyChanged(ref _ch1AnalogInput, value);
        }

        /// <summary>
        /// This raw channel 1 word triggers the channel 1 scaling case when changed.
        /// </summary>
        [DataItem("di_ch1_AnalogInput_word")]
        public short Ch1AnalogInputWord
        {
            get => _ch1AnalogInputWord;
            set => OnPropertyChanged(ref _ch1AnalogInputWord, value);
        }

        /// <summary>
        /// This is the channel 2 format selector used in the channel 2 scaling case.
        /// </summary>
        [DataItem("di_ch2_data_format")]
        public ushort Ch2DataFormat
        {
            get => _ch2DataFormat;
            set => OnPropertyChanged(ref _ch2DataFormat, value);
        }

        /// <summary>
        /// This is a stored channel 2 setting, not used in any rule here.
        /// </summary>
        [DataItem("di_ch2_diag")]
        public ushort Ch2Diagnosis
        {
            get => _ch2Diagnosis;
            set => OnPropertyChanged(ref _ch2Diagnosis, value);
        }

        /// <summary>
        /// This is a stored channel 2 setting, not used in any rule here.
        /// </summary>
        [DataItem("di_ch2_diag_shortcir")]
        public ushort Ch2DiagShortCircuit
        {
            get => _ch2DiagShortCircuit;
            set => OnPropertyChanged(ref _ch2DiagShortCircuit, value);
        }

        /// <summary>
        /// This is a stored channel 2 setting, not used in any rule here.
        /// </summary>
        [DataItem("di_ch2_diag_linebreak")]
        public ushort Ch2DiagnosisLineBreak
        {
            get => _ch2DiagLineBreak;
            set => OnPropertyChanged(ref _ch2DiagLineBreak, value);
        }

        /// <summary>
        /// This is a stored channel 2 setting, not used in any rule here.
        /// </summary>
        [DataItem("di_ch2_diag_hart")]
        public ushort Ch2DiagHart
        {
            get => _ch2DiagHart;
            set => OnPropertyChanged(ref _ch2DiagHart, value);
        }

        /// <summary>
        /// This is the channel 2 range selector. Value 0 means no offset, 1 to 3 means a +4 offset,
        /// and anything else yields the raw word.
        /// </summary>
        [DataItem("di_ch2_measurement_range")]
        public ushort Ch2DiagMeasurementRange
        {
            get => _ch2DiagMeasRange;
            set => OnPropertyChanged(ref _ch2DiagMeasRange, value);
        }

        /// <summary>
        /// This forms a pair with Ch2ScanEndAddress. It is re-checked in CustomProcessing whenever
        /// either address changes.
        /// </summary>
        [DataItem("di_ch2_scan_start_add")]
        public ushort Ch2ScanStartAddress
        {
            get => _ch2ScanStartAddress;
            set => OnPropertyChanged(ref _ch2ScanStartAddress, value);
        }

        /// <summary>
        /// The end address must be strictly greater than Ch2ScanStartAddress.
        /// </summary>
        [DataItem("di_ch2_scan_end_add")]
        public ushort Ch2ScanEndAddress
        {
            get => _ch2ScanEndAddress;
            set => OnPropertyChanged(ref _ch2ScanEndAddress, value);
        }

        /// <summary>
        /// This value is derived from the channel 2 word in CustomProcessing. The assignment there
        /// bypasses this setter.
        /// </summary>
        [DataItem("di_ch2_AnalogInput")]
        public float Ch2AnalogInput
        {
            get => _ch2AnalogInput;
            set => OnPropertyChanged(ref _ch2AnalogInput, value);
        }

        /// <summary>
        /// This raw channel 2 word triggers the channel 2 scaling case when changed.
        /// </summary>
        [DataItem("di_ch2_AnalogInput_word")]
        public short Ch2AnalogInputWord
        {
            get => _ch2AnalogInputWord;
            set => OnPropertyChanged(ref _ch2AnalogInputWord, value);
        }

        /// <summary>
        /// This is the channel 3 format selector used in the channel 3 scaling case.
        /// </summary>
        [DataItem("di_ch3_data_format")]
        public ushort Ch3DataFormat
        {
            get => _ch3DataFormat;
            set => OnPropertyChanged(ref _ch3DataFormat, value);
        }

        /// <summary>
        /// This is a stored channel 3 setting, not used in any rule here.
        /// </summary>
        [DataItem("di_ch3_diag")]
        public ushort Ch3Diagnosis
        {
            get => _ch3Diagnosis;
            set => OnPropertyChanged(ref _ch3Diagnosis, value);
        }

        /// <summary>
        /// This is a stored channel 3 setting, not used in any rule here.
        /// </summary>
        [DataItem("di_ch3_diag_shortcir")]
        public ushort Ch3DiagShortCircuit
        {
            get => _ch3DiagShortCircuit;
            set => OnPropertyChanged(ref _ch3DiagShortCircuit, value);
        }

        /// <summary>
        /// This is a stored channel 3 setting, not used in any rule here.
        /// </summary>
        [DataItem("di_ch3_diag_linebreak")]
        public ushort Ch3DiagnosisLineBreak
        {
            get => _ch3DiagLineBreak;
            set => OnPropertyChanged(ref _ch3DiagLineBreak, value);
        }

        /// <summary>
        /// This is a stored channel 3 setting, not used in any rule here.
        /// </summary>
        [DataItem("di_ch3_diag_hart")]
        public ushort Ch3DiagHart
        {
            get => _ch3DiagHart;
            set => OnPropertyChanged(ref _ch3DiagHart, value);
        }

        /// <summary>
        /// This is the channel 3 range selector. Value 0 means no offset, 1 to 3 means a +4 offset,
        /// and anything else yields the raw word.
        /// </summary>
        [DataItem("di_ch3_measurement_range")]
        public ushort Ch3DiagMeasurementRange
        {
            get => _ch3DiagMeasRange;
            set => OnPropertyChanged(ref _ch3DiagMeasRange, value);
        }

        /// <summary>
        /// This forms a pair with Ch3ScanEndAddress. It is re-checked in CustomProcessing whenever
        /// either address changes.
        /// </summary>
        [DataItem("di_ch3_scan_start_add")]
        public ushort Ch3ScanStartAddress
        {
            get => _ch3ScanStartAddress;
            set => OnPropertyChanged(ref _ch3ScanStartAddress, value);
        }

        /// <summary>
        /// The end address must be strictly greater than Ch3ScanStartAddress.
        /// </summary>
        [DataItem("di_ch3_scan_end_add")]
        public ushort Ch3ScanEndAddress
        {
            get => _ch3ScanEndAddress;
            set => OnPropertyChanged(ref _ch3ScanEndAddress, value);
        }

        /// <summary>
        /// This value is derived from the channel 3 word in CustomProcessing. The assignment there
        /// bypasses this setter.
        /// </summary>
        [DataItem("di_ch3_AnalogInput")]
        public float Ch3AnalogInput
        {
            get => _ch3AnalogInput;
            set => OnPropertyChanged(ref _ch3AnalogInput, value);
        }

        /// <summary>
        /// This raw channel 3 word triggers the channel 3 scaling case when changed.
        /// </summary>
        [DataItem("di_ch3_AnalogInput_word")]
        public short Ch3AnalogInputWord
        {
            get => _ch3AnalogInputWord;
            set => OnPropertyChanged(ref _ch3AnalogInputWord, value);
        }

        /// <summary>
        /// The module status flags from here down to the per-channel detail flags are stored only.
        /// None has a case in CustomProcessing.
        /// </summary>
        [DataItem("di_diagstatus_moduleerror")]
        public bool DiagStatusModuleError
        {
            get => _diagstatusModuleerror;
            set => OnPropertyChanged(ref _diagstatusModuleerror, value);
        }

        [DataItem("di_diagstatus_internalerror")]
        public bool DiagStatusInternalError
        {
            get => _diagstatusInternalerror;
            set => OnPropertyChanged(ref _diagstatusInternalerror, value);
        }

        [DataItem("di_diagstatus_externalerror")]
        public bool DiagStatusExternalError
        {
            get => _diagstatusExternalerror;
            set => OnPropertyChanged(ref _diagstatusExternalerror, value);
        }

        [DataItem("di_diagstatus_channelerror")]
        public bool DiagStatusChannelError
        {
            get => _diagstatusChannelerror;
            set => OnPropertyChanged(ref _diagstatusChannelerror, value);
        }

        [DataItem("di_diagstatus_error")]
        public bool DiagStatusError
        {
            get => _diagstatusError;
            set => OnPropertyChanged(ref _diagstatusError, value);
        }

        [DataItem("di_diagstatus_powersupplyfault")]
        public bool DiagStatusPowerSupplyFault
        {
            get => _diagstatusPowerSupplyFault;
            set => OnPropertyChanged(ref _diagstatusPowerSupplyFault, value);
        }

        [DataItem("di_diagstatus_parametererror")]
        public bool DiagStatusParameterError
        {
            get => _diagstatusParameterError;
            set => OnPropertyChanged(ref _diagstatusParameterError, value);
        }

        /// <summary>
        /// Byte descriptors such as this one keep whatever value is set. They are not checked
        /// against each other or against the four channels this class models.
        /// </summary>
        [DataItem("di_diagnosis_moduleType")]
        public byte DiagModuleType
        {
            get => _diagnosisModuleType;
            set => OnPropertyChanged(ref _diagnosisModuleType, value);
        }

        /// <summary>
        /// This is a plain flag, not derived from the other descriptors.
        /// </summary>
        [DataItem("di_diagnosis_channelInfoAvailable")]
        public bool DiagChannelInfoAvailable
        {
            get => _diagnosisChannelInfoAvailable;
            set => OnPropertyChanged(ref _diagnosisChannelInfoAvailable, value);
        }

        [DataItem("di_diagstatus_internalFifoFull")]
        public bool DiagStatusInternalFifoFull
        {
            get => _diagstatusInternalFifoFull;
            set => OnPropertyChanged(ref _diagstatusInternalFifoFull, value);
        }

        [DataItem("di_diagnosis_channelType")]
        public byte DiagChannelType
        {
            get => _diagnosisChannelType;
            set => OnPropertyChanged(ref _diagnosisChannelType, value);
        }

        /// <summary>
        /// This is stored as a byte, so values from 0 to 255 are accepted without validation.
        /// </summary>
        [DataItem("di_diagnosis_bitsperchannel")]
        public byte DiagBitsPerChannel
        {
            get => _diagnosisBitsPerchannel;
            set => OnPropertyChanged(ref _diagnosisBitsPerchannel, value);
        }

        /// <summary>
        /// The channel count is stored only. Nothing here ties it to the four fixed channel field
        /// groups.
        /// </summary>
        [DataItem("di_diagnosis_chpermodule")]
        public byte DiagChannelsPerModule
        {
            get => _diagnosisChannelsPerModule;
            set => OnPropertyChanged(ref _diagnosisChannelsPerModule, value);
        }

        /// <summary>
        /// These summary error flags are set independently. Nothing here combines them or the
        /// detail flags into one module error.
        /// </summary>
        [DataItem("di_diagstatus_errorch0")]
        public bool DiagStatusChannel0Error
        {
            get => _diagstatusCh0error;
            set => OnPropertyChanged(ref _diagstatusCh0error, value);
        }
        [DataItem("di_diagstatus_errorch1")]
        public bool DiagStatusChannel1Error
        {
            get => _diagstatusCh1error;
            set => OnPropertyChanged(ref _diagstatusCh1error, value);
        }

        [DataItem("di_diagstatus_errorch2")]
        public bool DiagStatusChannel2Error
        {
            get => _diagstatusCh2error;
            set => OnPropertyChanged(ref _diagstatusCh2error, value);
        }

        [DataItem("di_diagstatus_errorch3")]
        public bool DiagStatusChannel3Error
        {
            get => _diagstatusCh3error;
            set => OnPropertyChanged(ref _diagstatusCh3error, value);
        }

        //CHANNEL 0
        [DataItem("di_diagstatus_paramerrch0")]
        public bool DiagStatusParameterErrCh0
        {
            // These are the channel 0 detail flags. Their keys follow the pattern
            // di_diagstatus_<condition>ch0, and the other channels repeat the pattern with their
            // own suffix.
            get => _diagstatusParamerrch0;
            set => OnPropertyChanged(ref _diagstatusParamerrch0, value);
        }
        [DataItem("di_diagstatus_overloaderrch0")]
        public bool DiagStatusOverloadErrCh0
        {
            get => _diagstatusOverloaderrch0;
            set => OnPropertyChanged(ref _diagstatusOverloaderrch0, value);
        }

        [DataItem("di_diagstatus_extshortcircuiterrch0")]
        public bool DiagStatusExtShortCircuitErrCh0
        {
            get => _diagstatusExtshortcircuiterrch0;
            set => OnPropertyChanged(ref _diagstatusExtshortcircuiterrch0, value);
        }

        [DataItem("di_diagstatus_linebreaksignalch0")]
        public bool DiagStatusLineBreakSignalCh0
        {
            get => _diagstatusLinebreaksignalch0;
            set => OnPropertyChanged(ref _diagstatusLinebreaksignalch0, value);
        }
        [DataItem("di_diagstatus_HartDiagnosticch0")]
        public bool DiagStatusHartDiagnosticCh0
        {
            get => _diagstatusHartDiagnosticch0;
            set => OnPropertyChanged(ref _diagstatusHartDiagnosticch0, value);
        }
        [DataItem("di_diagstatus_lowerlimitexceededch0")]
        public bool DiagStatusLowerLimitExceededCh0
        {
            get => _diagstatusLowerlimitexceededch0;
            set => OnPropertyChanged(ref _diagstatusLowerlimitexceededch0, value);
        }
        [DataItem("di_diagstatus_upperlimitexceededch0")]
        public bool DiagStatusUpperLimitExceededCh0
        {
            get => _diagstatusUpperlimitexceededch0;
            set => OnPropertyChanged(ref _diagstatusUpperlimitexceededch0, value);
        }

        //CHANNEL 1
        [DataItem("di_diagstatus_paramerrch1")]
        public bool DiagStatusParameterErrch1
        {
            // These are the channel 1 detail flags, same set as channel 0. The property names end
            // in lowercase ch1, and no switch case refers to them.
            get => _diagstatusParamerrch1;
            set => OnPropertyChanged(ref _diagstatusParamerrch1, value);
        }
        [DataItem("di_diagstatus_overloaderrch1")]
        public bool DiagStatusOverloadErrch1
        {
            get => _diagstatusOverloaderrch1;
            set => OnPropertyChanged(ref _diagstatusOverloaderrch1, value);
        }

        [DataItem("di_diagstatus_extshortcircuiterrch1")]
        public bool DiagStatusExtShortCircuitErrch1
        {
            get => _diagstatusExtshortcircuiterrch1;
            set => OnPropertyChanged(ref _diagstatusExtshortcircuiterrch1, value);
        }

        [DataItem("di_diagstatus_linebreaksignalch1")]
        public bool DiagStatusLineBreakSignalch1
        {
            get => _diagstatusLinebreaksignalch1;
            set => OnPropertyChanged(ref _diagstatusLinebreaksignalch1, value);
        }
        [DataItem("di_diagstatus_HartDiagnosticch1")]
        public bool DiagStatusHartDiagnosticch1
        {
            get => _diagstatusHartDiagnosticch1;
            set => OnPropertyChanged(ref _diagstatusHartDiagnosticch1, value);
        }
        [DataItem("di_diagstatus_lowerlimitexceededch1")]
        public bool DiagStatusLowerLimitExceededch1
        {
            get => _diagstatusLowerlimitexceededch1;
            set => OnPropertyChanged(ref _diagstatusLowerlimitexceededch1, value);
        }
        [DataItem("di_diagstatus_upperlimitexceededch1")]
        public bool DiagStatusUpperLimitExceededch1
        {
            get => _diagstatusUpperlimitexceededch1;
            set => OnPropertyChanged(ref _diagstatusUpperlimitexceededch1, value);
        }

        //CHANNEL 2
        [DataItem("di_diagstatus_paramerrch2")]
        public bool DiagStatusParameterErrch2
        {
            // These are the channel 2 detail flags, same set and same lack of derived logic as
            // channel 0.
            get => _diagstatusParamerrch2;
            set => OnPropertyChanged(ref _diagstatusParamerrch2, value);
        }
        [DataItem("di_diagstatus_overloaderrch2")]
        public bool DiagStatusOverloadErrch2
        {
            get => _diagstatusOverloaderrch2;
            set => OnPropertyChanged(ref _diagstatusOverloaderrch2, value);
        }

        [DataItem("di_diagstatus_extshortcircuiterrch2")]
        public bool DiagStatusExtShortCircuitErrch2
        {
            get => _diagstatusExtshortcircuiterrch2;
            set => OnPropertyChanged(ref _diagstatusExtshortcircuiterrch2, value);
        }

        [DataItem("di_diagstatus_linebreaksignalch2")]
        public bool DiagStatusLineBreakSignalch2
        {
            get => _diagstatusLinebreaksignalch2;
            set => OnPropertyChanged(ref _diagstatusLinebreaksignalch2, value);
        }
        [DataItem("di_diagstatus_HartDiagnosticch2")]
        public bool DiagStatusHartDiagnosticch2
        {
            get => _diagstatusHartDiagnosticch2;
            set => OnPropertyChanged(ref _diagstatusHartDiagnosticch2, value);
        }
        [DataItem("di_diagstatus_lowerlimitexceededch2")]
        public bool DiagStatusLowerLimitExceededch2
        {
            get => _diagstatusLowerlimitexceededch2;
            set => OnPropertyChanged(ref _diagstatusLowerlimitexceededch2, value);
        }
        [DataItem("di_diagstatus_upperlimitexceededch2")]
        public bool DiagStatusUpperLimitExceededch2
        {
            get => _diagstatusUpperlimitexceededch2;
            set => OnPropertyChanged(ref _diagstatusUpperlimitexceededch2, value);
        }

        //CHANNEL 3
        [DataItem("di_diagstatus_paramerrch3")]
        public bool DiagStatusParameterErrch3
        {
            // These are the channel 3 detail flags, same set and same lack of derived logic as
            // channel 0.
            get => _diagstatusParamerrch3;
            set => OnPropertyChanged(ref _diagstatusParamerrch3, value);
        }
        [DataItem("di_diagstatus_overloaderrch3")]
        public bool DiagStatusOverloadErrch3
        {
            get => _diagstatusOverloaderrch3;
            set => OnPropertyChanged(ref _diagstatusOverloaderrch3, value);
        }

        [DataItem("di_diagstatus_extshortcircuiterrch3")]
        public bool DiagStatusExtShortCircuitErrch3
        {
            get => _diagstatusExtshortcircuiterrch3;
            set => OnPropertyChanged(ref _diagstatusExtshortcircuiterrch3, value);
        }

        [DataItem("di_diagstatus_linebreaksignalch3")]
        public bool DiagStatusLineBreakSignalch3
        {
            get => _diagstatusLinebreaksignalch3;
            set => OnPropertyChanged(ref _diagstatusLinebreaksignalch3, value);
        }
        [DataItem("di_diagstatus_HartDiagnosticch3")]
        public bool DiagStatusHartDiagnosticch3
        {
            get => _diagstatusHartDiagnosticch3;
            set => OnPropertyChanged(ref _diagstatusHartDiagnosticch3, value);
        }
        [DataItem("di_diagstatus_lowerlimitexceededch3")]
        public bool DiagStatusLowerLimitExceededch3
        {
            get => _diagstatusLowerlimitexceededch3;
            set => OnPropertyChanged(ref _diagstatusLowerlimitexceededch3, value);
        }
        [DataItem("di_diagstatus_upperlimitexceededch3")]
        public bool DiagStatusUpperLimitExceededch3
        {
            get => _diagstatusUpperlimitexceededch3;
            set => OnPropertyChanged(ref _diagstatusUpperlimitexceededch3, value);
        }
        #endregion

        #region Protected Methods.

        /// <summary>
        /// This method reacts to a single changed property, identified by name. It matches the name
        /// by exact, case-sensitive string comparison against literal case labels. Each case
        /// touches only the entries it names in CoreDataProperties. Names without a case fall
        /// through to default and cause nothing.
        /// </summary>
        protected override void CustomProcessing(string propertyName)
        {
            switch (propertyName)
            {
                // The device description depends only on the exact device type string. Any other
                // value, including one differing only in letter case, selects the other
                // description resource.
                case "ActiveDeviceType":
                    if (ActiveDeviceType == "UR20-4AI-I-HART-ISO-16")//The name of the device type
                        DataModel.DeviceDescription = Resources.Ur204AIHartIsoDeviceDescription;
                    else
                        DataModel.DeviceDescription = Resources.Ur204AIHartDeviceDescription;
                    break;
                case "Ch0ScanStartAddress":
                    // If either address already failed its own validation, the method returns at
                    // once. This keeps that per-field error from being overwritten by the pair
                    // message. Returning here has the same effect as break, since nothing follows
                    // the switch.
                    if (CoreDataProperties["Ch0ScanStartAddress"].InternalValidationFailed ||
                        CoreDataProperties["Ch0ScanEndAddress"].InternalValidationFailed)
                        return;

                    // Equal addresses count as invalid. For example, start 5 and end 5 puts the
                    // message on the start entry, while start 4 and end 5 clears both entries.
                    if (Ch0ScanStartAddress >= Ch0ScanEndAddress)
                    {
                        // The partner entry's error is cleared, so only the address just edited
                        // carries the message.
                        CoreDataProperties["Ch0ScanEndAddress"].Error = string.Empty;
                        CoreDataProperties["Ch0ScanStartAddress"].Error = string.Format(Core.DataAccess.Properties.Resources.LowerLimitMustBeLesserError, CoreDataProperties["Ch0ScanStartAddress"].DataItem.Label, CoreDataProperties["Ch0ScanEndAddress"].DataItem.Label);
                    }
                    else
                    {
                        // Both entries are cleared when the pair is valid. This also removes a
                        // message left on the end entry by an earlier edit of the end address.
                        CoreDataProperties["Ch0ScanStartAddress"].Error = string.Empty;
                        CoreDataProperties["Ch0ScanEndAddress"].Error = string.Empty;
                    }
                    break;

                case "Ch0ScanEndAddress":
                    // This mirrors the start-address case: the same skip rule applies, but the
                    // message goes on the end entry.
                    if (CoreDataProperties["Ch0ScanStartAddress"].InternalValidationFailed ||
                        CoreDataProperties["Ch0ScanEndAddress"].InternalValidationFailed)
                        return;

                    // For example, start 10 and end 8 sets the upper-limit message on
                    // Ch0ScanEndAddress and clears Ch0ScanStartAddress.
                    if (Ch0ScanStartAddress >= Ch0ScanEndAddress)
                    {
                        CoreDataProperties["Ch0ScanStartAddress"].Error = string.Empty;
                        // The format arguments are the end label, then the start label, which is
                        // the reverse of the lower-limit message above.
                        CoreDataProperties["Ch0ScanEndAddress"].Error = string.Format(Core.DataAccess.Properties.Resources.UpperLimitMustBeGreaterError, CoreDataProperties["Ch0ScanEndAddress"].DataItem.Label, CoreDataProperties["Ch0ScanStartAddress"].DataItem.Label);
                    }
                    else
                    {
                        CoreDataProperties["Ch0ScanStartAddress"].Error = string.Empty;
                        CoreDataProperties["Ch0ScanEndAddress"].Error = string.Empty;
                    }
                    break;

                case "Ch1ScanStartAddress":
                    // This is the channel 1 start-address check. It skips if either channel 1
                    // address failed its own validation, then marks the start entry when start is
                    // greater than or equal to end.
                    if (CoreDataProperties["Ch1ScanStartAddress"].InternalValidationFailed ||
                        CoreDataProperties["Ch1ScanEndAddress"].InternalValidationFailed)
                        return;

                    if (Ch1ScanStartAddress >= Ch1ScanEndAddress)
                    {
                        CoreDataProperties["Ch1ScanEndAddress"].Error = string.Empty;
                        CoreDataProperties["Ch1ScanStartAddress"].Error = string.Format(Core.DataAccess.Properties.Resources.LowerLimitMustBeLesserError, CoreDataProperties["Ch1ScanStartAddress"].DataItem.Label, CoreDataProperties["Ch1ScanEndAddress"].DataItem.Label);
                    }
                    else
                    {
                        CoreDataProperties["Ch1ScanStartAddress"].Error = string.Empty;
                        CoreDataProperties["Ch1ScanEndAddress"].Error = string.Empty;
                    }
                    break;

                case "Ch1ScanEndAddress":
                    // This is the channel 1 end-address check. The message lands on the end entry,
                    // and the start entry is cleared.
                    if (CoreDataProperties["Ch1ScanStartAddress"].InternalValidationFailed ||
                        CoreDataProperties["Ch1ScanEndAddress"].InternalValidationFailed)
                        return;

                    if (Ch1ScanStartAddress >= Ch1ScanEndAddress)
                    {
                        CoreDataProperties["Ch1ScanStartAddress"].Error = string.Empty;
                        CoreDataProperties["Ch1ScanEndAddress"].Error = string.Format(Core.DataAccess.Properties.Resources.UpperLimitMustBeGreaterError, CoreDataProperties["Ch1ScanEndAddress"].DataItem.Label, CoreDataProperties["Ch1ScanStartAddress"].DataItem.Label);
                    }
                    else
                    {
                        CoreDataProperties["Ch1ScanStartAddress"].Error = string.Empty;
                        CoreDataProperties["Ch1ScanEndAddress"].Error = string.Empty;
                    }
                    break;

                case "Ch2ScanStartAddress":
                    // This is the channel 2 start-address check, the same steps as channel 0 with
                    // channel 2 entries.
                    if (CoreDataProperties["Ch2ScanStartAddress"].InternalValidationFailed ||
                        CoreDataProperties["Ch2ScanEndAddress"].InternalValidationFailed)
                        return;

                    if (Ch2ScanStartAddress >= Ch2ScanEndAddress)
                    {
                        CoreDataProperties["Ch2ScanEndAddress"].Error = string.Empty;
                        CoreDataProperties["Ch2ScanStartAddress"].Error = string.Format(Core.DataAccess.Properties.Resources.LowerLimitMustBeLesserError, CoreDataProperties["Ch2ScanStartAddress"].DataItem.Label, CoreDataProperties["Ch2ScanEndAddress"].DataItem.Label);
                    }
                    else
                    {
                        CoreDataProperties["Ch2ScanStartAddress"].Error = string.Empty;
                        CoreDataProperties["Ch2ScanEndAddress"].Error = string.Empty;
                    }
                    break;

                case "Ch2ScanEndAddress":
                    // This is the channel 2 end-address check. It shows the upper-limit message on
                    // the end entry when start is greater than or equal to end.
                    if (CoreDataProperties["Ch2ScanStartAddress"].InternalValidationFailed ||
                        CoreDataProperties["Ch2ScanEndAddress"].InternalValidationFailed)
                        return;

                    if (Ch2ScanStartAddress >= Ch2ScanEndAddress)
                    {
                        CoreDataProperties["Ch2ScanStartAddress"].Error = string.Empty;
                        CoreDataProperties["Ch2ScanEndAddress"].Error = string.Format(
                            Core.DataAccess.Properties.Resources.UpperLimitMustBeGreaterError,
                            CoreDataProperties["Ch2ScanEndAddress"].DataItem.Label,
                            CoreDataProperties["Ch2ScanStartAddress"].DataItem.Label);
                    }
                    else
                    {
                        CoreDataProperties["Ch2ScanStartAddress"].Error = string.Empty;
                        CoreDataProperties["Ch2ScanEndAddress"].Error = string.Empty;
                    }
                    break;

                case "Ch3ScanStartAddress":
                    // This is the channel 3 start-address check, the same steps as channel 0 with
                    // channel 3 entries.
                    if (CoreDataProperties["Ch3ScanStartAddress"].InternalValidationFailed ||
                        CoreDataProperties["Ch3ScanEndAddress"].InternalValidationFailed)
                        return;

                    if (Ch3ScanStartAddress >= Ch3ScanEndAddress)
                    {
                        CoreDataProperties["Ch3ScanEndAddress"].Error = string.Empty;
                        CoreDataProperties["Ch3ScanStartAddress"].Error = string.Format(Core.DataAccess.Properties.Resources.LowerLimitMustBeLesserError, CoreDataProperties["Ch3ScanStartAddress"].DataItem.Label, CoreDataProperties["Ch3ScanEndAddress"].DataItem.Label);
                    }
                    else
                    {
                        CoreDataProperties["Ch3ScanStartAddress"].Error = string.Empty;
                        CoreDataProperties["Ch3ScanEndAddress"].Error = string.Empty;
                    }
                    break;

                case "Ch3ScanEndAddress":
                    // This is the channel 3 end-address check. It shows the upper-limit message on
                    // the end entry when start is greater than or equal to end.
                    if (CoreDataProperties["Ch3ScanStartAddress"].InternalValidationFailed ||
                        CoreDataProperties["Ch3ScanEndAddress"].InternalValidationFailed)
                        return;

                    if (Ch3ScanStartAddress >= Ch3ScanEndAddress)
                    {
                        CoreDataProperties["Ch3ScanStartAddress"].Error = string.Empty;
                        CoreDataProperties["Ch3ScanEndAddress"].Error = string.Format(Core.DataAccess.Properties.Resources.UpperLimitMustBeGreaterError, CoreDataProperties["Ch3ScanEndAddress"].DataItem.Label, CoreDataProperties["Ch3ScanStartAddress"].DataItem.Label);
                    }
                    else
                    {
                        CoreDataProperties["Ch3ScanStartAddress"].Error = string.Empty;
                        CoreDataProperties["Ch3ScanEndAddress"].Error = string.Empty;
                    }
                    break;

                // Three property names share one scaling block, so a change to the word, the range
                // or the format all recompute the same derived value.
                case "Ch0AnalogInputWord":
                case "Ch0DiagMeasurementRange"://when DiagMeasurementRange changed also update AnalogInput
                case "Ch0DataFormat":
                    {
                        // The scaling rules are as follows. Format 1 with range 1 to 3 gives word
                        // × 16 / 27648 + 4. Format 1 with range 0 gives word × 20 / 27648. Format
                        // 0 uses 16384 in place of 27648. Every other combination copies the word
                        // unchanged. For example, word 13824 with format 1 and range 2 gives 8 + 4
                        // = 12. Word −16384 with format 0 and range 0 gives −20. Word 100 with
                        // range 5 gives 100.
                        if ((Ch0DataFormat == 1) && (Ch0DiagMeasurementRange > 0 && Ch0DiagMeasurementRange < 4))
                            _ch0AnalogInput = (_ch0AnalogInputWord * 16f / 27648f + 4f);
                        else if ((Ch0DataFormat == 1) && (Ch0DiagMeasurementRange == 0))
                            _ch0AnalogInput = (_ch0AnalogInputWord * 20f / 27648f);
                        else if ((Ch0DataFormat == 0) && (Ch0DiagMeasurementRange > 0 && Ch0DiagMeasurementRange < 4))
                            _ch0AnalogInput = (_ch0AnalogInputWord * 16f / 16384f + 4f);
                        else if ((Ch0DataFormat == 0) && (Ch0DiagMeasurementRange == 0))
                            _ch0AnalogInput = (_ch0AnalogInputWord * 20f / 16384f);
                        else
                            _ch0AnalogInput = (_ch0AnalogInputWord);

                        // The derived number is also written as text into the Ch0AnalogInput
                        // entry, using that entry's DisplayFormat. This is how the recomputed
                        // value reaches the data model, since the setter was bypassed.
                        CoreDataProperties["Ch0AnalogInput"].Value = Ch0AnalogInput.CultureFormat(CoreDataProperties["Ch0AnalogInput"].DataItem.DisplayFormat);
                    }
                    break;
                // Channel 1 is recomputed from its own word, format and range with the same four
                // formulas as channel 0.
                case "Ch1AnalogInputWord":
                case "Ch1DiagMeasurementRange":
                case "Ch1DataFormat":
                    {
                        if ((Ch1DataFormat == 1) && Ch1DiagMeasurementRange > 0 && Ch1DiagMeasurementRange < 4)
                            _ch1AnalogInput = (_ch1AnalogInputWord * 16f / 27648f + 4f);
                        else if ((Ch1DataFormat == 1) && (Ch1DiagMeasurementRange == 0))
                            _ch1AnalogInput = (_ch1AnalogInputWord * 20f / 27648f);
                        else if ((Ch1DataFormat == 0) && (Ch1DiagMeasurementRange > 0 && Ch1DiagMeasurementRange < 4))
                            _ch1AnalogInput = (_ch1AnalogInputWord * 16f / 16384f + 4f);
                        else if ((Ch1DataFormat == 0) && (Ch1DiagMeasurementRange == 0))
                            _ch1AnalogInput = (_ch1AnalogInputWord * 20f / 16384f);
                        else
                            _ch1AnalogInput = (_ch1AnalogInputWord);

                        // The formatted channel 1 value is pushed into its CoreDataProperties
                        // entry.
                        CoreDataProperties["Ch1AnalogInput"].Value = Ch1AnalogInput.CultureFormat(CoreDataProperties["Ch1AnalogInput"].DataItem.DisplayFormat);
                    }
                    break;
                // Channel 2 is recomputed with the same formulas. For example, word 8192 with
                // format 0 and range 0 gives 10.
                case "Ch2AnalogInputWord":
                case "Ch2DiagMeasurementRange":
                case "Ch2DataFormat":
                    {
                        if ((Ch2DataFormat == 1) && Ch2DiagMeasurementRange > 0 && Ch2DiagMeasurementRange < 4)
                            _ch2AnalogInput = (_ch2AnalogInputWord * 16f / 27648f + 4f);
                        else if ((Ch2DataFormat == 1) && (Ch2DiagMeasurementRange == 0))
                            _ch2AnalogInput = (_ch2AnalogInputWord * 20f / 27648f);
                        else if ((Ch2DataFormat == 0) && (Ch2DiagMeasurementRange > 0 && Ch2DiagMeasurementRange < 4))
                            _ch2AnalogInput = (_ch2AnalogInputWord * 16f / 16384f + 4f);
                        else if ((Ch2DataFormat == 0) && (Ch2DiagMeasurementRange == 0))
                            _ch2AnalogInput = (_ch2AnalogInputWord * 20f / 16384f);
                        else
                            _ch2AnalogInput = (_ch2AnalogInputWord);

                        // The formatted channel 2 value is pushed into its CoreDataProperties
                        // entry.
                        CoreDataProperties["Ch2AnalogInput"].Value = Ch2AnalogInput.CultureFormat(CoreDataProperties["Ch2AnalogInput"].DataItem.DisplayFormat);
                    }
                    break;
                // Channel 3 is recomputed with the same formulas. For example, word 0 with format
                // 1 and range 3 gives 4.
                case "Ch3AnalogInputWord":
                case "Ch3DiagMeasurementRange":
                case "Ch3DataFormat":
                    {
                        if ((Ch3DataFormat == 1) && Ch3DiagMeasurementRange > 0 && Ch3DiagMeasurementRange < 4)
                            _ch3AnalogInput = (_ch3AnalogInputWord * 16f / 27648f + 4f);
                        else if ((Ch3DataFormat == 1) && (Ch3DiagMeasurementRange == 0))
                            _ch3AnalogInput = (_ch3AnalogInputWord * 20f / 27648f);
                        else if ((Ch3DataFormat == 0) && (Ch3DiagMeasurementRange > 0 && Ch3DiagMeasurementRange < 4))
                            _ch3AnalogInput = (_ch3AnalogInputWord * 16f / 16384f + 4f);
                        else if ((Ch3DataFormat == 0) && (Ch3DiagMeasurementRange == 0))
                            _ch3AnalogInput = (_ch3AnalogInputWord * 20f / 16384f);
                        else
                            _ch3AnalogInput = (_ch3AnalogInputWord);

                        // The formatted channel 3 value is pushed into its CoreDataProperties
                        // entry.
                        CoreDataProperties["Ch3AnalogInput"].Value = Ch3AnalogInput.CultureFormat(CoreDataProperties["Ch3AnalogInput"].DataItem.DisplayFormat);
                    }
                    break;

                // Any other property name needs no extra processing beyond what its setter already
                // did.
                default:
                    break;
            }
        }
        #endregion
    }
}
