/*
 * Data contract pairing an optional device StatusFlag, null when unset, with a sequence of
 * DiagnosisItem entries.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Cynorix.Dtm;

    [DataContract]
    public class DeviceDiagnosisInfo
    {
        [DataMember]
        public StatusFlag? DeviceStatusFlag { get; set; }

        [DataMember]
        public IEnumerable<DiagnosisItem> DiagnosisItems { get; set; }
    }
}
