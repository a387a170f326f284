/*
 * Wraps the parent channel's communication and, when that channel offers the CBX protocol,
 * converts outgoing Modbus connect, transaction and disconnect requests through the transformer
 * and converts the matching responses back; otherwise every call passes straight through. The CBX
 * decision is recomputed only in BeginConnect, so all later requests and responses follow the mode
 * chosen at the most recent connect. Cancel calls and SetDeviceTypeCheckResult are forwarded
 * without any conversion.
 */
using System;
using System.Linq;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;


namespace Telsarel.Dtm.Common.BusinessLogic.Communication.CbxAdapters
{
    /// <summary>
    /// The communication adapter translates all Modbus communication request
    /// and responses to and from CBX_Mode if the correct communication interface 
    /// is selected in the FDT.
    /// </summary>
    internal class CbxParentCommunicationAdapter : IParentCommunication
    {
        private readonly IDtmComponent _dtmComponent;
        private readonly IModbusToCbxTransformer _modbusToCbxTransformer;
        /// <summary>
        /// False until the first BeginConnect, so requests made before any connect go to the parent
        /// unconverted.
        /// </summary>
        private bool _isUsingCbx;

        public CbxParentCommunicationAdapter(IDtmComponent dtmComponent, IModbusToCbxTransformer modbusToCbxTransformer)
        {
            _dtmComponent = dtmComponent;
            _modbusToCbxTransformer = modbusToCbxTransformer;
        }

        /// <summary>
        /// Read from the component on every access rather than cached, so each call reaches
        /// whatever parent channel the component holds at that moment.
        /// </summary>
        private IParentCommunication ParentCommunication { get { return _dtmComponent.ParentCommunicationChannel.Communication; } }

        #region Implementation of ICommunication

        public IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            if (_isUsingCbx)
            {
                request = _modbusToCbxTransformer.TransformCommunicationRequest(request);
            }
            // The parent's IAsyncResult is returned unchanged; the caller must hand it back to
            // EndCommunicationRequest so the response is converted with the same flag.
            return ParentCommunication.BeginCommunicationRequest(request, communicationReference, progress, callback, asyncState);
        }

        public IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Must run before the flag is tested, so the connect request itself and all later
            // calls use the protocol the parent offers now.
            UpdateProtocol();

            if (_isUsingCbx)
            {
                request = _modbusToCbxTransformer.TransformConnectRequest(request);
            }
            return ParentCommunication.BeginConnect(request, abortCallback, progress, callback, asyncState);
        }

        public IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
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
            // The parent's raw response is converted only after EndCommunicationRequest returns;
            // the transformer throws if every transaction in it carries error information.
            FdtList<TransactionResponse> response = ParentCommunication.EndCommunicationRequest(asyncResult);
            if (_isUsingCbx)
            {
                response = _modbusToCbxTransformer.TransformCommunicationResponse(response);
            }
            return response;
        }

        public ConnectResponse EndConnect(IAsyncResult asyncResult)
        {
            ConnectResponse response = ParentCommunication.EndConnect(asyncResult);
            if (_isUsingCbx)
            {
                response = _modbusToCbxTransformer.TransformConnectResponse(response);
            }
            return response;
        }

        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult)
        {
            DisconnectResponse response = ParentCommunication.EndDisconnect(asyncResult);
            if (_isUsingCbx)
            {
                response = _modbusToCbxTransformer.TransformDisconnectResponse(response);
            }
            return response;
        }

        public void SetDeviceTypeCheckResult(DeviceTypeCheckResult checkResult)
        {
            ParentCommunication.SetDeviceTypeCheckResult(checkResult);
        }

        private void UpdateProtocol()
        {
            // Any over the parent's categories, e.g. a list with Modbus TCP and CBX gives true,
            // only Modbus TCP gives false, and an empty list gives false.
            _isUsingCbx = _dtmComponent.ParentCommunicationChannel.SupportedProtocols.Any(category =>
                                                                                            category.ProtocolId == Telsarel.Datatypes.Cbx.CbxInfo.ProtocolId);
        }
        #endregion
    }
}
