// Stand-in for Cynorix.Communication.TransactionRequest, the FDT 2 standard's base of a request sent through a communication channel.
namespace Cynorix.Communication
{
    public abstract class TransactionRequest
    {
        public string Id { get; set; }
    }
}
