/*
 * Asynchronous decorator around a given parent communication. Unlike
 * CbxParentCommunicationAdapter, it transforms unconditionally: every connect, transaction and
 * disconnect request is turned into CBX form before the parent is awaited, and every response is
 * turned back afterwards. Device type check results pass straight through.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication.CbxAdapters
{
  internal class CbxParentCommunicationAdapterAsync : IParentCommunicationAsync
  {
    private readonly ICbxTransformer _cbxTransformer;
    private readonly IParentCommunicationAsync _parentCommunication;

    public CbxParentCommunicationAdapterAsync(IParentCommunicationAsync parentCommunication, ICbxTransformer cbxTransformer)
    {
      _parentCommunication = parentCommunication;
      _cbxTransformer = cbxTransformer;
    }

    /// <inheritdoc />
    public void SetDeviceTypeCheckResult(DeviceTypeCheckResult checkResult)
    {
      _parentCommunication.SetDeviceTypeCheckResult(checkResult);
    }

    /// <inheritdoc />
    public async Task<ConnectResponse> ConnectAsync(
      ConnectRequest request, AbortCallback abortCallback, IProgress<ProgressInfo> progress,
      CancellationToken cancellationToken)
    {
      // ConfigureAwait(false) lets the continuation, including the response transform, run without
      // returning to the caller's synchronization context.
      var modbusRequest = _cbxTransformer.TransformConnectRequest(request);
      var response =
        await _parentCommunication.ConnectAsync(modbusRequest, abortCallback, progress, cancellationToken).ConfigureAwait(false);
      return _cbxTransformer.TransformConnectResponse(response);
    }

    /// <inheritdoc />
    public async Task<FdtList<TransactionResponse>> CommunicationRequestAsync(
      FdtList<TransactionRequest> request, System.Guid communicationReference, IProgress<ProgressInfo<FdtList<TransactionResponse>>> progress,
      CancellationToken cancellationToken)
    {
      // The progress reporter is handed to the parent directly, so it sees the parent's
      // untransformed responses; only the final result is converted back.
      var modbusRequest = _cbxTransformer.TransformCommunicationRequest(request);
      var response = await _parentCommunication.CommunicationRequestAsync(
        modbusRequest,
        communicationReference,
        progress,
        cancellationToken).ConfigureAwait(false);
      return _cbxTransformer.TransformCommunicationResponse(response);
    }

    /// <inheritdoc />
    public async Task<DisconnectResponse> DisconnectAsync(
      DisconnectRequest request, IProgress<ProgressInfo> progress)
    {
      // There is no cancellation token here; the disconnect can only be awaited to its end.
      var modbusRequest = _cbxTransformer.TransformDisconnectRequest(request);
      var response = await _parentCommunication.DisconnectAsync(modbusRequest, progress).ConfigureAwait(false);
      return _cbxTransformer.TransformDisconnectResponse(response);
    }
  }
}
