/*
 * Sits between the DTM's Modbus-based code and the communication interface reached through the
 * component's parent channel, and passes every call on to it. When the CBX flag is set, each
 * outgoing request and each incoming response also goes through the transformer. The flag is
 * recomputed only in BeginConnect, from the protocols that parent channel lists, so a connect must
 * come first; until then requests and responses pass unchanged. Cancel calls and the device type
 * check result are forwarded untransformed in either mode.
 */
using System;
using System.Linq;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Telsarel.Datatypes.Cbx;
using Telsarel.Datatypes.Cbx.Communication;
using ConnectRequest = Cynorix.Communication.ConnectRequest;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Communication.CbxAdapters
{
    // This class adapts the ICommunication interface provided by the host to the Cbx protocol
    internal class CbxParentCommunicationAdapter : IParentCommunication
    {
        /// <summary>
        /// Supplies the parent channel on every call; the adapter holds no channel of its own.
        /// </summary>
        private readonly IDtmComponent _dtmComponent;

        // The CBX adapter class transforms the Modbus requests into CBX requests
        private readonly IModbusToCbxTransformer _modbusToCbxTransformer;
        /// <summary>
        /// False until the first BeginConnect; it then records whether the parent channel lists the
        /// CBX protocol, and keeps that value until the next connect.
        /// </summary>
        private bool _isUsingCbx;

        public CbxParentCommunicationAdapter(IDtmComponent dtmComponent, IModbusToCbxTransformer modbusToCbxTransformer)
        {
            _dtmComponent = dtmComponent;
            _modbusToCbxTransformer = modbusToCbxTransformer;
        }

        /// <summary>
        /// Resolved on each call, so a change of the component's channel takes effect without
        /// rebuilding the adapter.
        /// </summary>
        private IParentCommunication ParentCommunication => _dtmComponent.ParentCommunicationChannel.Communication;

        public IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> request, Guid communicationReference,
                                                      ProgressCallback<FdtList<TransactionResponse>> progress,
                                                      AsyncCallback callback, object asyncState)
        {
            if (_isUsingCbx)
            {
                // The flag set at connect time decides the wrapping, so every transaction on one
                // connection is handled the same way.
                request = _modbusToCbxTransformer.TransformCommunicationRequest(request);
            }
            return ParentCommunication.BeginCommunicationRequest(request, communicationReference, progress, callback,
                                                                 asyncState);
        }

        public IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress,
                                         AsyncCallback callback, object asyncState)
        {
            // Must run before the check below, since this is the only place the flag changes.
            UpdateProtocol();
            
            if (_isUsingCbx)
            {
                request = _modbusToCbxTransformer.TransformConnectRequest(request);
            }
            return ParentCommunication.BeginConnect(request, abortCallback, progress, callback, asyncState);
        }

        public IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback,
                                            object asyncState)
        {
            if (_isUsingCbx)
            {
                request = _modbusToCbxTransformer.TransformDisconnectRequest(request);
            }
            return ParentCommunication.BeginDisconnect(request, progress, callback, asyncState);
        }

        public void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            ParentCommunication.CancelCommunicationRequest(asyncResult);
        }

        public void CancelConnect(IAsyncResult asyncResult)
        {
            ParentCommunication.CancelConnect(asyncResult);
        }

        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            // The response is decoded back only when the connection was made with CBX; the
            // transformer throws if every transaction in it carries error information.
            var transactionResponses = ParentCommunication.EndCommunicationRequest(asyncResult);

            if (_isUsingCbx)
            {
                transactionResponses = _modbusToCbxTransformer.TransformCommunicationResponse(transactionResponses);
            }
            return transactionResponses;
        }

        public ConnectResponse EndConnect(IAsyncResult asyncResult)
        {
            var connectResponse = ParentCommunication.EndConnect(asyncResult);

            if (_isUsingCbx)
            {
                connectResponse = _modbusToCbxTransformer.TransformConnectResponse(connectResponse);
            }
            return connectResponse;
        }

        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult)
        {
            var disconnectResponse = ParentCommunication.EndDisconnect(asyncResult);

            if (_isUsingCbx)
            {
                disconnectResponse = _modbusToCbxTransformer.TransformDisconnectResponse(disconnectResponse);
            }
            return disconnectResponse;
        }

        public void SetDeviceTypeCheckResult(DeviceTypeCheckResult checkResult)
        {
            ParentCommunication.SetDeviceTypeCheckResult(checkResult);
        }

        private void UpdateProtocol()
        {
            // Any category whose ProtocolId equals the CBX id sets the flag; an empty protocol
            // list leaves it false.
            _isUsingCbx = _dtmComponent.ParentCommunicationChannel.SupportedProtocols.Any(
                category => category.ProtocolId == CbxInfo.ProtocolId);
        }
    }
}
