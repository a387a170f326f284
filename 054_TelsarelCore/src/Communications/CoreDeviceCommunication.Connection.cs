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
            return Task.Factory.FromAsync(
                    ParentCommunication.BeginConnect(ConnectRequest, null, ConnectionDisturbed, null, null),
                    ParentCommunication.EndConnect)
                .ContinueWith(t =>
                {
                    CommunicationReference = t.Result.CommunicationReference;
                    return t.Result;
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
