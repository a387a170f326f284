/*
 * Connects the module DTMs below the gateway to the device over one local-bus channel.
 * ConnectAsync accepts only a CANopen request with a node address, and only after
 * SetParentCommunication and StartCommunication have run. Each child then gets its own link on the
 * parent IModbusCommunication and an entry in _connections under a fresh Guid.
 * CommunicationRequestAsync looks that entry up and hands each SDO upload or download, with the
 * child's node id, to ModbusCanOpenInterconnectionAsync, which sends it through the parent's
 * CommunicationRequestAsync. An entry leaves _connections through DisconnectAsync,
 * StopCommunicationAsync or an abort of its parent link, and whichever of these comes first takes
 * it, so a child is told once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using SydaRio.DtmManager.Parameter.Model;
using Telsarel.CANopen.DataTypes;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.ChildCommunicationParts;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    /// <summary>
    /// The gateway's child channel "In-Rail-Bus": the module DTMs below the gateway connect with
    /// their CANopen node address and send SDO uploads and downloads, which go to the device as
    /// Modbus MEI 0x0D requests over the gateway's shared Modbus TCP link.
    /// </summary>
    internal class GwtChildCommunication : IChildCommunicationAsync, ISubCommunicationController<IModbusCommunication>
    {
        /// <summary>
        /// May be null; StopCommunicationAsync logs through it with a null check.
        /// </summary>
        private readonly IDtmLogger _logger;

        /// <summary>
        /// One entry per connected child, keyed by the reference handed to the child.
        /// </summary>
        private readonly Dictionary<Guid, ChildConnection> _connections = new Dictionary<Guid, ChildConnection>();

        /// <summary>
        /// Guards every read and write of _connections; the awaited parent calls always run after
        /// the lock is released.
        /// </summary>
        private readonly object _connectionsLock = new object();

        /// <summary>
        /// Null until SetParentCommunication runs; ConnectAsync refuses to connect while it is
        /// null.
        /// </summary>
        private IModbusCommunication _parentCommunication;

        /// <summary>
        /// Set by StartCommunication and cleared first thing in StopCommunicationAsync; only
        /// ConnectAsync reads it.
        /// </summary>
        private bool _communicationStarted;

        public GwtChildCommunication(IDtmLogger logger, IDtmRuntimeInformation runtimeInformation, OnlineParameterModel onlineDataset,
            IDeviceCommunicationAsync deviceCommunication, IEventAggregator eventAggregator, IDtmProxyProvider dtmProxyProvider)
        {
            // Only the logger is kept; the other arguments are not stored.
            _logger = logger;
        }

        /// <summary>
        /// The one channel the gateway offers its modules: the local bus, carrying CANopen.
        /// </summary>
        public static IEnumerable<CommunicationChannelConfiguration> GetChannelConfigurations()
        {
            // A single channel, so CheckChannel accepts only DefinedConstants.InRailBusChannelId.
            return new[]
            {
                new CommunicationChannelConfiguration(DefinedConstants.InRailBusChannelId, BusinessLogicResources.ChildCommunication_InRailBusChannel_Label,
                    new[] { new BusCategory(CanOpenInfo.ProtocolGuid, CanOpenInfo.ProtocolName, BusCategory.CategoryType.LocalBus) })
            };
        }

        public void SetParentCommunication(IModbusCommunication parentCommunication)
        {
            // Must happen before ConnectAsync, and before any request or disconnect that goes
            // through the parent.
            _parentCommunication = parentCommunication;
        }

        public void StartCommunication(ConnectMode onlineConnectMode)
        {
            // The connect mode is not stored; only the started flag changes.
            _communicationStarted = true;
        }

        /// <summary>
        /// Closes the parent links of all children and tells each child its connection is gone.
        /// </summary>
        public async Task StopCommunicationAsync(IProgress<ProgressInfo> action)
        {
            // Cleared before the entries are taken, so a ConnectAsync arriving during the stop
            // throws FdtInvalidStateException.
            _communicationStarted = false;
            List<KeyValuePair<Guid, ChildConnection>> connections;
            // Taking a copy and clearing under the lock means an abort of a parent link during the
            // disconnects below finds no entry in OnParentAborted, so each child gets only the
            // abort message sent here.
            lock (_connectionsLock)
            {
                connections = _connections.ToList();
                _connections.Clear();
            }

            // The parent links are closed one after the other, awaiting each.
            foreach (var connection in connections)
            {
                // A failed disconnect is logged and does not stop the loop; the child is still
                // told below.
                try
                {
                    await _parentCommunication.DisconnectAsync(connection.Value.ParentReference).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    _logger?.LogError(this, ex, "Disconnect of a child connection failed while stopping.");
                }

                // The message carries the child's own reference; a child that passed no callback
                // is skipped.
                connection.Value.AbortCallback?.Invoke(new AbortMessage { CommunicationReference = connection.Key, Message = "Communication stopped." });
            }
        }

        public async Task<ConnectResponse> ConnectAsync(string channelId, ConnectRequest request, AbortCallback abortCallback, IProgress<ProgressInfo> progress,
            CancellationToken cancellationToken)
        {
            // An unknown channel id throws before the request is looked at.
            CheckChannel(channelId);
            var canOpenRequest = request as CanOpenConnectRequest;
            // A null request, a request of another type and a CANopen request without an address
            // all end in this same exception.
            if (canOpenRequest?.Address == null)
            {
                throw new FdtInvalidValueException("A CANopen connect request with a node address is expected.");
            }

            if (!_communicationStarted || _parentCommunication == null)
            {
                throw new FdtInvalidStateException("The gateway communication is not started.");
            }

            // The Guid is created before the parent connect so the abort lambda can capture it; if
            // the parent aborts before the entry is stored, OnParentAborted finds nothing and
            // returns.
            var childReference = Guid.NewGuid();
            // Every child opens its own parent link, so aborting or disconnecting one child leaves
            // the others' links alone.
            var parentReference = await _parentCommunication.ConnectAsync(message => OnParentAborted(childReference, message), cancellationToken).ConfigureAwait(false);
            lock (_connectionsLock)
            {
                // A new Guid is never already a key, so the indexer adds rather than replaces.
                _connections[childReference] = new ChildConnection(canOpenRequest.Address.Address, parentReference, abortCallback);
            }

            return new CanOpenConnectResponse(childReference);
        }

        /// <summary>
        /// Sends the requests one after the other; each SDO upload or download becomes one MEI 0x0D
        /// transaction to the child's node id.
        /// </summary>
        public async Task<FdtList<TransactionResponse>> CommunicationRequestAsync(string channelId, FdtList<TransactionRequest> request, Guid communicationReference,
            IProgress<ProgressInfo<FdtList<TransactionResponse>>> progress, CancellationToken cancellationToken)
        {
            CheckChannel(channelId);
            // An unknown reference throws here, before any request is sent.
            var connection = GetConnection(communicationReference);
            // Every transaction of this call goes through the parent's CommunicationRequestAsync.
            var deviceConnection = new DeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse>(_parentCommunication.CommunicationRequestAsync);

            var responses = new FdtList<TransactionResponse>();
            // Requests run in order, each awaited before the next; if the third of three is
            // neither upload nor download, the first two are already sent and the caller gets the
            // exception, not their responses.
            foreach (var transactionRequest in request)
            {
                CanOpenDefinitions.CanOpenType requestType;
                if (transactionRequest is CanOpenSdoUploadRequest)
                {
                    requestType = CanOpenDefinitions.CanOpenType.SdoUpload;
                }
                else if (transactionRequest is CanOpenSdoDownloadRequest)
                {
                    requestType = CanOpenDefinitions.CanOpenType.SdoDownload;
                }
                else
                {
                    throw new FdtInvalidValueException("Only CANopen SDO upload and download requests are supported.");
                }

                // The node id comes from the address given at ConnectAsync; the child's reference
                // is passed on with the request.
                responses.Add(await ModbusCanOpenInterconnectionAsync.PerformSdoCommunicationAsync(deviceConnection, requestType, (CanOpenTransactionRequest)transactionRequest,
                    communicationReference, connection.NodeId, cancellationToken).ConfigureAwait(false));
            }

            return responses;
        }

        public async Task<DisconnectResponse> DisconnectAsync(string channelId, DisconnectRequest request, IProgress<ProgressInfo> progress)
        {
            CheckChannel(channelId);
            ChildConnection connection;
            lock (_connectionsLock)
            {
                // A reference already removed, whether by stop, abort or an earlier disconnect,
                // throws here.
                if (!_connections.TryGetValue(request.CommunicationReference, out connection))
                {
                    throw new FdtInvalidReferenceException("Unknown communication reference.");
                }

                // Removed before the parent disconnect, so the entry is gone even if that
                // disconnect throws.
                _connections.Remove(request.CommunicationReference);
            }

            await _parentCommunication.DisconnectAsync(connection.ParentReference).ConfigureAwait(false);
            return new CanOpenDisconnectResponse(request.CommunicationReference);
        }

        private static void CheckChannel(string channelId)
        {
            // An ordinal, case-sensitive comparison; a null id never matches and throws.
            if (channelId != DefinedConstants.InRailBusChannelId)
            {
                throw new FdtInvalidValueException("Unknown channel: " + channelId);
            }
        }

        /// <summary>
        /// The lock covers only the lookup; the returned object is used after the lock is released,
        /// which its read-only properties allow.
        /// </summary>
        private ChildConnection GetConnection(Guid communicationReference)
        {
            lock (_connectionsLock)
            {
                ChildConnection connection;
                if (!_connections.TryGetValue(communicationReference, out connection))
                {
                    throw new FdtInvalidReferenceException("Unknown communication reference.");
                }

                return connection;
            }
        }

        /// <summary>
        /// The parent link of a child was aborted: the child loses its connection too.
        /// </summary>
        private void OnParentAborted(Guid childReference, AbortMessage message)
        {
            ChildConnection connection;
            lock (_connectionsLock)
            {
                // Returns without a callback when DisconnectAsync or StopCommunicationAsync
                // already took the entry, so the child is not told twice.
                if (!_connections.TryGetValue(childReference, out connection))
                {
                    return;
                }

                _connections.Remove(childReference);
            }

            // Passes on the parent's text with the child's own reference; a null message gives a
            // null text.
            connection.AbortCallback?.Invoke(new AbortMessage { CommunicationReference = childReference, Message = message?.Message });
        }

        /// <summary>
        /// Set only by the constructor: the node id for SDO transfers, the parent link to close and
        /// the child's abort callback.
        /// </summary>
        private class ChildConnection
        {
            public ChildConnection(byte nodeId, Guid parentReference, AbortCallback abortCallback)
            {
                NodeId = nodeId;
                ParentReference = parentReference;
                AbortCallback = abortCallback;
            }

            public byte NodeId { get; }

            public Guid ParentReference { get; }

            public AbortCallback AbortCallback { get; }
        }
    }
}
