// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Hart
{
    /// <summary>A HART command: its number and data bytes.</summary>
    public class HartTransactionRequest : TransactionRequest
    {
        public byte CommandNumber { get; set; }

        public byte[] CommunicationData { get; set; }
    }
}
