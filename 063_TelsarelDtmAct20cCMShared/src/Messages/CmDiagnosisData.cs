using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.BusinessLogic.Messages;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    /// <summary>
    ///     Container to transfer LED info data.
    /// </summary>
    [DataContract]
    public class CmLedInfo
    {
        /// <summary>
        ///     Gets or sets the current PWR-LED state
        /// </summary>
        [DataMember]
        public LEDStatus PwrLed { get; set; }

        /// <summary>
        ///     Gets or sets an value indicating weather the ALARM LED is on or off.
        /// </summary>
        [DataMember]
        public bool AlarmLed { get; set; }
    }

    /// <summary>
    ///     Container to transfer diagnosis data.
    /// </summary>
    [DataContract]
    public class CmDiagnosisData
    {
        /// <summary>
        ///     Diagnosis LED information
        /// </summary>
        [DataMember]
        public CmLedInfo LedInfo { get; set; }

        /// <summary>
        ///     Diagnosis information
        /// </summary>
        [DataMember]
        public DeviceDiagnosisInfo DiagnosisInfo { get; set; }

        /// <summary>
        ///     Total operation hours information
        /// </summary>
        [DataMember]
        public uint TotalOperationHours { get; set; }
    }
}
