/*
 * Wraps the component's own parent communication so that, when the parent channel offers the CBX
 * protocol, outgoing connect, transaction and disconnect requests are turned into CBX form and
 * their responses are turned back. The decision is made at connect time: BeginConnect checks the
 * channel's supported protocols and stores the result in _isUsingCbx, which every later call
 * reads. Calls made before any connect therefore pass through unchanged. Cancel calls and device
 * type check results always go straight to the parent.
 */
using System;
using System.Linq;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Telsarel.CANopen.DataTypes.Dtm.Network;
using Telsarel.Datatypes.Cbx;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication.CbxAdapters
{
  internal class CbxParentCommunicationAdapter : IParentCommunication
  {
    private readonly IDtmComponent _dtmComponent;
    private readonly ICbxTransformer _cbxTransformer;

    /// <summary>
    /// Indicates whether the CBX communication is used.
    /// </summary>
    private bool _isUsingCbx;

    public CbxParentCommunicationAdapter(IDtmComponent dtmComponent, ICbxTransformer cbxTransformer)
    {
      _dtmComponent = dtmComponent;
      _cbxTransformer = cbxTransformer;
    }

    /// <summary>
    /// Read anew on every call rather than cached, so whatever channel the component holds at that
    /// moment is the one used.
    /// </summary>
    private IParentCommunication ParentCommunication
    {
      get { return _dtmComponent.ParentCommunicationChannel.Communication; }
    }

    /// <inheritdoc />
    public IAsyncResult BeginConnect(
      ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback,
      object asyncState)
    {
      // The protocol flag must be refreshed before the request is transformed. The value set here
      // then governs EndConnect and the later transfer and disconnect calls.
      UpdateProtocol();

      if (_isUsingCbx)
      {
        request = _cbxTransformer.TransformConnectRequest(request);
      }

      return ParentCommunication.BeginConnect(request, abortCallback, progress, callback, asyncState);
    }
    /// <inheritdoc />
    public void CancelConnect(IAsyncResult asyncResult)
    {
      ParentCommunication.CancelConnect(asyncResult);
    }
    /// <inheritdoc />
    public ConnectResponse EndConnect(IAsyncResult asyncResult)
    {
      // Whether the response is turned back from CBX depends on the flag as set by the most recent
      // BeginConnect.
      var connectResponse = ParentCommunication.EndConnect(asyncResult);

      if (_isUsingCbx)
      {
        connectResponse = _cbxTransformer.TransformConnectResponse(connectResponse);
      }

      return connectResponse;
    }

    /// <inheritdoc />
    public IAsyncResult BeginCommunicationRequest(
      FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress,
      AsyncCallback callback, object asyncState)
    {
      // No protocol refresh happens here; the flag from the last connect decides whether the batch
      // is transformed.
      if (_isUsingCbx)
      {
        request = _cbxTransformer.TransformCommunicationRequest(request);
      }

      return ParentCommunication.BeginCommunicationRequest(
        request,
        communicationReference,
        progress,
        callback,
        asyncState);
    }
    /// <inheritdoc />
    public void CancelCommunicationRequest(IAsyncResult asyncResult)
    {
      ParentCommunication.CancelCommunicationRequest(asyncResult);
    }
    /// <inheritdoc />
    public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
    {
      // The same flag decides whether the parent's responses are turned back, so requests and
      // responses are transformed together or not at all.
      var transactionResponse = ParentCommunication.EndCommunicationRequest(asyncResult);

      if (_isUsingCbx)
      {
        transactionResponse = _cbxTransformer.TransformCommunicationResponse(transactionResponse);
      }

      return transactionResponse;
    }

    /// <inheritdoc />
    public IAsyncResult BeginDisconnect(
      DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
    {
      if (_isUsingCbx)
      {
        request = _cbxTransformer.TransformDisconnectRequest(request);
      }

      return ParentCommunication.BeginDisconnect(request, progress, callback, asyncState);
    }
    /// <inheritdoc />
    public DisconnectResponse EndDisconnect(IAsyncResult asyncResult)
    {
      var disconnectResponse = ParentCommunication.EndDisconnect(asyncResult);

      if (_isUsingCbx)
      {
        disconnectResponse = _cbxTransformer.TransformDisconnectResponse(disconnectResponse);
      }

      return disconnectResponse;
    }

    /// <inheritdoc />
    public void SetDeviceTypeCheckResult(DeviceTypeCheckResult checkResult)
    {
      ParentCommunication.SetDeviceTypeCheckResult(checkResult);
    }

    /// <summary>
    /// Update the new protocol to use.
    /// </summary>
    private void UpdateProtocol()
    {
      // True when any protocol offered by the parent channel has the CBX protocol id. An empty
      // protocol list gives false, so traffic then passes through unchanged.
      _isUsingCbx = _dtmComponent.ParentCommunicationChannel.SupportedProtocols.Any(
        category => category.ProtocolId == CbxInfo.ProtocolId);
    }
  }
}
