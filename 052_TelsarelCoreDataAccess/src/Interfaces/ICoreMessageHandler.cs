/*
 * Contract for message handling: KnownMessageTypes maps each topic to an asynchronous handler
 * producing a response, and HandleMessage turns a batch of requests into responses.
 */
namespace Telsarel.Core.DataAccess.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface ICoreMessageHandler
    {
        Dictionary<Shared.Topic, System.Func<ICoreRequestMessage, Task<ICoreResponseMessage>>> KnownMessageTypes
        {
            get;
        }

        IEnumerable<ICoreResponseMessage> HandleMessage(IEnumerable<ICoreRequestMessage> requestMessages);
    }
}
