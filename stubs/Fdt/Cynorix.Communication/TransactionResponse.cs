// Stand-in for Cynorix.Communication.TransactionResponse, the FDT 2 standard's base of a response from a communication channel;
// ErrorInformation is null when the transaction succeeded.
namespace Cynorix.Communication
{
    public abstract class TransactionResponse
    {
        public string Id { get; set; }

        public CommunicationError ErrorInformation { get; set; }
    }
}
