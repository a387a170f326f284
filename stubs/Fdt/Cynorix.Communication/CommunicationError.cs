// Stand-in for Cynorix.Communication.CommunicationError, the FDT 2 standard's description of a failed transaction.
namespace Cynorix.Communication
{
    public class CommunicationError
    {
        public CommunicationErrors Error { get; set; }

        public string ErrorCode { get; set; }

        public string ErrorDescriptor { get; set; }

        public string DtmSystemGuiLabel { get; set; }
    }
}
