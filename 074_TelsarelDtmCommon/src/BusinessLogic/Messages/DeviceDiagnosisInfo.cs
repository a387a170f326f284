/*
 * A serializable diagnosis snapshot of a device: an optional overall status flag, null when unset,
 * plus a sequence of DiagnosisItem entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class DeviceDiagnosisInfo
    {
        [DataMember]
        public StatusFlag? DeviceStatusFlag { get; set; }

        [DataMember]
        public IEnumerable<DiagnosisItem> DiagnosisItems { get; set; }
    }
}
