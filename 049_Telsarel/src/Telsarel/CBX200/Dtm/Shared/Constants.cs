using System;
using SydaRio.DtmManager.Gui;

namespace Telsarel.CBX200.Dtm.Shared
{
    /// <summary>
    /// Holds constants.
    /// </summary>
    [ExecutableFunctionIdConstants]
    public class Constants
    {
        /// <summary>
        /// These names are static readonly rather than const, so other assemblies read the current
        /// value at run time instead of a copy compiled into them.
        /// </summary>
        public static readonly string CbxProtocolName = "Galvitec CBX";
        public static readonly string CbxModbusProtocolName = "Galvitec CBX Modbus";

        public static readonly string CbxChannelId = "CBX_CH1";

        /// <summary>
        /// Guid cannot be const. Parsing fixed strings gives the same values on every run.
        /// </summary>
        public static readonly Guid CbxModbusProtocolId = new Guid("B0167ACB-A339-405C-822B-2A025A7E423C");
        public static readonly Guid CbxProtocolId = new Guid("CF811533-185F-4235-A1AE-9ED5B6F9E8FF");

        /// <summary>
        /// The configuration UI function identifier.
        /// </summary>
        [ExecutableFunctionId]
        public const int ConfigurationUiFunctionId = 8;

        /// <summary>
        /// The Timeout on a com port level.
        /// </summary>
        public const int ComPortTimeOut = 1000;

        /// <summary>
        /// The timeout on a transaction level.
        /// </summary>
        public const int TransactionTimeOut = 3000;

        /// <summary>
        /// The inter-character delay.
        /// </summary>
        public const int InterCharDelay = 40;

        /// <summary>
        /// The after write delay (per Byte)
        /// </summary>
        public const int AfterWriteDelay = 1;

        /// <summary>
        /// The arrange UI function identifier.
        /// </summary>
        [ExecutableFunctionId]
        public const int ArrangeUiFunctionId = 9;

        /// <summary>
        /// The apply custom action identifier.
        /// </summary>
        public const int ApplyCustomActionId = 1;
    }
}
