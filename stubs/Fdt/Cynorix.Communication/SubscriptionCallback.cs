// Stand-in for the FDT 2 standard's SubscriptionCallback delegate: a subscribed transaction delivers a response.
namespace Cynorix.Communication
{
    public delegate void SubscriptionCallback(TransactionResponse transactionResponse);
}
