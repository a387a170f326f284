using Fdt;
using Cynorix.Communication;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Communication.CbxAdapters
{
	/// Interface to translate Modbus/TCP request and response structures
	/// from the FDT 2.0 Modbus/Serial DTM API to the ones of the
	/// FDT 1.2 Modbus/TCP DTM API.
	internal interface IModbusToCbxTransformer
	{
		/// Transform FDT 2.0 Modbus-specific <see cref="ConnectRequest"/>
		/// (from FDT 2.0 Modbus/Serial API) into Modbus/TCP
		/// <see cref="ConnectRequest"/> for the FDT 1.2 API.
		/// <param name="request">FDT 2.0 Modbus/Serial API <see cref="ConnectRequest"/></param>
		/// <returns>Corresponding Modbus/TCP <see cref="ConnectRequest"/> for the FDT 1.2 API</returns>
		ConnectRequest TransformConnectRequest(ConnectRequest request);

		/// Transform Modbus/TCP-specific <see cref="ConnectResponse"/>
		/// (from FDT 1.2 Modbus/TCP API) into Modbus/Serial
		/// <see cref="ConnectResponse"/> for the FDT 2.0 API.
		/// <param name="response">FDT 1.2 Modbus/TCP  API <see cref="ConnectResponse"/></param>
		/// <returns>Corresponding Modbus/Serial <see cref="ConnectResponse"/> for the FDT 2.0 API</returns>
		ConnectResponse TransformConnectResponse(ConnectResponse response);

		/// Transform FDT 2.0 Modbus-specific <see cref="TransactionRequest"/>
		/// (from FDT 2.0 Modbus/Serial API) into Modbus/TCP
		/// <see cref="TransactionRequest"/> for the FDT 1.2 API.
		/// <param name="request">FDT 2.0 Modbus/Serial API <see cref="TransactionRequest"/></param>
		/// <returns>Corresponding Modbus/TCP <see cref="TransactionRequest"/> for the FDT 1.2 API</returns>
		FdtList<TransactionRequest> TransformCommunicationRequest(FdtList<TransactionRequest> request);

		/// Transform Modbus/TCP-specific <see cref="TransactionResponse"/>
		/// (from FDT 1.2 Modbus/TCP API) into Modbus/Serial
		/// <see cref="TransactionResponse"/> for the FDT 2.0 API.
		/// <param name="response">FDT 1.2 Modbus/TCP  API <see cref="TransactionResponse"/></param>
		/// <returns>Corresponding Modbus/Serial <see cref="TransactionResponse"/> for the FDT 2.0 API</returns>
		FdtList<TransactionResponse> TransformCommunicationResponse(FdtList<TransactionResponse> response);

		/// Transform Modbus/Serial-specific <see cref="DisconnectRequest"/>
		/// (FDT 2.0 Modbus/Serial API) into Modbus/TCP-specific <see cref="DisconnectRequest"/>
		/// (FDT 1.2 Modbus/TCP API).
		/// <param name="request">FDT 2.0 Modbus/Serial <see cref="DisconnectRequest"/></param>
		/// <returns>Corresponding FDT 1.2 Modbus/TCP <see cref="DisconnectRequest"/></returns>
		DisconnectRequest TransformDisconnectRequest(DisconnectRequest request);

		/// Transform Modbus/TCP-specific <see cref="DisconnectResponse"/>
		/// (FDT 1.2 Modbus/TCP API) into Modbus/Serial-specific <see cref="DisconnectResponse"/>
		/// (FDT 2.0 Modbus/Serial API).
		/// <param name="response">FDT 1.2 Modbus/TCP <see cref="DisconnectResponse"/></param>
		/// <returns>Corresponding FDT 2.0 Modbus/Serial <see cref="DisconnectResponse"/></returns>
		DisconnectResponse TransformDisconnectResponse(DisconnectResponse response);
	}
}
