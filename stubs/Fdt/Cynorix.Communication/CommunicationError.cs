// Stand-in for Cynorix.Communication.CommunicationError, the FDT 2 description of a failed communication (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    /// <summary>
    /// Serializable error record whose ToString returns only ErrorDescriptor, which is null when
    /// unset.
    /// </summary>
    [DataContract]
    public class CommunicationError
    {
        public CommunicationError()
        {
        }

        public CommunicationError(CommunicationErrors error, string dtmSystemGuiLabel)
        {
            Error = error;
            DtmSystemGuiLabel = dtmSystemGuiLabel;
        }

        [DataMember]
        public CommunicationErrors Error { get; set; }

        [DataMember]
        public string DtmSystemGuiLabel { get; set; }

        [DataMember]
        public string ErrorCode { get; set; }

        [DataMember]
        public string ErrorDescriptor { get; set; }
        public override string ToString() => ErrorDescriptor;
    }
}
