using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;

namespace Telsarel.Core.Implementations
{
    /// <summary>
    /// The base connector knows no DTM-to-DTM topic: it answers each request with an error response;
    /// a DTM that offers private topics overrides HandleMessage.
    /// </summary>
    public partial class CoreDtmMessageConnector
    {
        protected virtual CoreResponseMessage HandleMessage(ICoreRequestMessage requestMessage)
        {
            return new CoreResponseMessage(requestMessage.RequestId, requestMessage.Topic, null,
                $"No handler for topic '{requestMessage.Topic?.Id}'.");
        }
    }
}
