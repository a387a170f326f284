/*
 * Contract for transforming each stage of a communication session (connect, transactions and
 * disconnect) in both the request direction and the response direction. Every method takes and
 * returns the same type, so a transformer can be placed in the call path without changing the
 * signatures on either side.
 */
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Globalization;
using Telsarel.Datatypes.Cbx;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication.CbxAdapters
{
    internal interface IModbusToCbxTransformer
    {
        ConnectRequest TransformConnectRequest(ConnectRequest request);

        ConnectResponse TransformConnectResponse(ConnectResponse response);

        FdtList<TransactionRequest> TransformCommunicationRequest(FdtList<TransactionRequest> request);

        FdtList<TransactionResponse> TransformCommunicationResponse(FdtList<TransactionResponse> response);

        DisconnectRequest TransformDisconnectRequest(DisconnectRequest request);

        DisconnectResponse TransformDisconnectResponse(DisconnectResponse response);
    }
}
