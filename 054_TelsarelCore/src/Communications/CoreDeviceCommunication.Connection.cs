using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Dtm;

namespace Telsarel.Core.Communications
{
    /// <summary>
    /// Connecting and disconnecting through the parent channel: the connect request of the derived
    /// class goes to the parent, whose answer gives the communication reference that the transactions
    /// and the disconnect use; an abort from the parent is handled as a disturbed connection.
    /// </summary>
    public abstract partial class CoreDeviceCommunication
    {
        public virtual Task<ConnectResponse> Connect(ConnectMode onlineConnectMode)
        {
            Logger.Info($"Connect ({onlineConnectMode})", nameof(Connect));
            var parent = ParentCommunication;
            return Task.Factory.FromAsync(
                parent.BeginConnect(ConnectRequest, null, ConnectionDisturbed, null, null),
                asyncResult =>
                {
                    var response = parent.EndConnect(asyncResult);
                    CommunicationReference = response.CommunicationReference;
                    return response;
                });
        }

        public virtual Task<DisconnectResponse> Disconnect()
        {
            Logger.Info("Disconnect", nameof(Disconnect));
            var request = DisconnectRequest;
            request.CommunicationReference = CommunicationReference;
            return Task.Factory.FromAsync(
                ParentCommunication.BeginDisconnect(request, null, null, null),
                ParentCommunication.EndDisconnect);
        }
    }
}
