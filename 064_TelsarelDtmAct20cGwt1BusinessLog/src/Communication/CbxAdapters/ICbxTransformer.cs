using Fdt;
using Cynorix.Communication;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication.CbxAdapters
{
  /// <summary>
  /// Converts requests and responses between the child-facing protocol and the form the parent
  /// channel expects; each request method has a matching response method for the return direction.
  /// </summary>
  interface ICbxTransformer
  {
    /// <summary>
    /// Transform the connect request.
    /// </summary>
    ConnectRequest TransformConnectRequest(ConnectRequest request);

    /// <summary>
    /// Transform the connect response.
    /// </summary>
    ConnectResponse TransformConnectResponse(ConnectResponse response);

    /// <summary>
    /// Transform the communication requests.
    /// </summary>
    FdtList<TransactionRequest> TransformCommunicationRequest(FdtList<TransactionRequest> request);

    /// <summary>
    /// Transform the communication responses.
    /// </summary>
    FdtList<TransactionResponse> TransformCommunicationResponse(FdtList<TransactionResponse> response);

    /// <summary>
    /// Transform the disconnect requests.
    /// </summary>
    DisconnectRequest TransformDisconnectRequest(DisconnectRequest request);

    /// <summary>
    /// Transform the disconnect responses.
    /// </summary>
    DisconnectResponse TransformDisconnectResponse(DisconnectResponse response);
  }
}
