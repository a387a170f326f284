// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Hart
{
    /// <summary>A HART reply: command number, whether it was a burst frame, status and data bytes.</summary>
    public class HartTransactionResponse : TransactionResponse
    {
        public byte CommandNumber { get; set; }

        public bool BurstFrame { get; set; }

        public HartStatus Status { get; set; }

        public byte[] CommunicationData { get; set; }
    }
}
