using System;
using SydaRio.DtmManager.Gui;

namespace Telsarel.Dtm.Common
{
    /// <summary>
    /// This static class defines identifiers algin to all related resources.
    /// This class could use by swichtching between UI pages, editing / adding / deleting resources, Ui translations.
    /// These iDs has to be align to the DTM_COMPONENT.xml.
    /// </summary>
    [ExecutableFunctionIdConstants]
    public static class Constants
    {
        /// <summary>
        /// OfflineDataInitialized and OfflineDataInitializedParameterId hold the same text, so code
        /// using either name matches the other. Change both together or they stop matching.
        /// </summary>
        public const string OfflineDataInitialized = "OfflineDataInitialized";
        public const string OfflineDataInitializedParameterId = "OfflineDataInitialized";

        /// <summary>
        /// This const id need to specify UI function id 
        /// Offline user interface page id. In DTM_COMPONENT.xml should be the same.
        /// Otherwise, the tasks will not trigger.
        /// </summary>
        [ExecutableFunctionId]
        public const int OfflineParameterUiFunctionId = 8;

        /// <summary>
        /// Online user interface page id. In DTM_COMPONETN.xml should be the same.
        /// Otherwise, the tasks will not trigger.
        /// </summary>
        [ExecutableFunctionId]
        public const int OnlineParameterUiFunctionId = 10;

        /// <summary>
        /// Main oepration user interface page id.
        /// </summary>
        [ExecutableFunctionId]
        public const int MainOperationUiFunctionId = 13;

        /// <summary>
        /// Observe operation user interface page id.
        /// </summary>
        [ExecutableFunctionId]
        public const int ObserveUiFunctionId = 16;

        /// <summary>
        /// Synchronization user interface page id.
        /// </summary>
        [ExecutableFunctionId]
        public const int SynchronizationUiFunctionId = 14;

        /// <summary>
        /// Calibration function ID in the .xml file.
        /// </summary>
        [ExecutableFunctionId]
        public const int CalibrationFunctionId = 12;

        /// <summary>
        /// Simulation function id.
        /// </summary>
        [ExecutableFunctionId]
        public const int SimulationFunctionId = 5;
        /// <summary>
        /// EditCustomActionId has no ExecutableFunctionId attribute, unlike the ids around it. The
        /// ids in use are 0, 1, 5, 8, 10, 12, 13, 14 and 16, and none is repeated, so a new id
        /// should take a value not yet in this list.
        /// </summary>
        public const int EditCustomActionId = 0;

        /// <summary>
        /// Reset factory default
        /// </summary>
        [ExecutableFunctionId]
        public const int ResetFactoryDefaultFunctionId = 1;

        /// <summary>
        /// Typing or searching the modbus serial ID to get the GUID ID from following links.
        /// Reference: http://www.dcttools.com/downloads/fdt1.0/dtms/GuidMappingsSchema.xml
        /// </summary>
        public static readonly Guid ModbusSerialProtocolId = new Guid("B0167ACB-A339-405C-822B-2A025A7E423C");

        /// <summary>
        /// Typing or searching the modbus TCP ID to get the GUID ID from following links.
        /// Reference: http://www.dcttools.com/downloads/fdt1.0/dtms/GuidMappingsSchema.xml
        /// </summary>
        public static readonly Guid CbxProtocolId = new Guid("CF811533-185F-4235-A1AE-9ED5B6F9E8FF");

        public static readonly Guid ModbusTcpProtocolId = new Guid("59629a41-285f-11db-a98b-0800200c9a66");
    }
}
