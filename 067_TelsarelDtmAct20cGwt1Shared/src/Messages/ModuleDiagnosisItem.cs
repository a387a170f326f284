namespace Telsarel.Dtm.Act20cGwt1.Shared.Messages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
    using Telsarel.Dtm.Common.BusinessLogic.Messages;
    /// <summary>
    /// Property class for Module Diagnosis
    /// </summary>
    [DataContract]
    public class ModuleDiagnosisItem
    {
        /// <summary>
        /// DeviceStatus
        /// </summary>
        [DataMember]
        public NE107CCDeviceStatus DeviceStatus { get; set; }
        
        /// <summary>
        /// Address
        /// </summary>
        [DataMember]
        public int Address { get; set; }

        /// <summary>
        /// DeviceTag
        /// </summary>
        [DataMember]
        public string DeviceTag { get; set; }

        /// <summary>
        /// DeviceType
        /// </summary>
        [DataMember]
        public string DeviceType { get; set; }

        /// <summary>
        /// DetailedText
        /// </summary>
        [DataMember]
        public string DetailedText { get; set; }

        /// <summary>
        /// First Level commands
        /// </summary>
        [DataMember]
        public IEnumerable<CommandItem> FirstLevelCommands { get; set; }

        /// <summary>
        /// Second Level commands
        /// </summary>
        [DataMember]
        public IEnumerable<CommandItem> SecondLevelCommands { get; set; }

    }

    /// <summary>
    /// Station Diagnosis Info
    /// </summary>
    [DataContract]
    public class StationDiagnosisInfo
    {
        /// <summary>
        /// StationStatusFlag
        /// </summary>
        [DataMember]
        public Cynorix.Dtm.StatusFlag? StationStatusFlag { get; set; }
        /// <summary>
        /// Modules
        /// </summary>
        /// <value>
        /// The modules.
        /// </value>
        [DataMember]
        public IEnumerable<ModuleDiagnosisItem> Modules { get; set; }
    }
}
