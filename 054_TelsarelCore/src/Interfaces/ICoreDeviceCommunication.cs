namespace Telsarel.Core.Interfaces
{
	using System;
	using System.Threading.Tasks;
	using Fdt;
	using Cynorix.Communication;
	using Cynorix.Dtm;
	using Cynorix.Dtm.CommonComponent.Contract;
	using Telsarel.Core.DataAccess.Interfaces;
	using Telsarel.Core.Shared;

	/// <summary>
	/// Drives the device link for the DTM: online connect and disconnect, parameter reads and
	/// writes, and transaction handling with timeout and retries.
	/// </summary>
	public interface ICoreDeviceCommunication : ICommunicationController, IOnlineOperation
	{
		/// <summary>
		/// Takes the device model whose parameter data the reads and writes below operate on.
		/// </summary>
		void Initialize(ICoreDeviceModel coreDeviceModel);

		ConnectRequest ConnectRequest { get; }
		DisconnectRequest DisconnectRequest { get; }

		Guid CommunicationReference { get; }

		/// <summary>
		/// Looks up the abort message recorded for the given communication reference.
		/// </summary>
		AbortMessage GetAbortMessage(Guid communicationRef);


		/// <summary>
		/// Performs the communication to set the DTM online with the device. Connected mode is not set here.
		/// see https://www.fdt-jedd.org/wiki/Connect_and_Disconnect for more information
		/// </summary>
		/// <param name="onlineConnectMode">Verbose - Passive - Active: https://www.fdt-jedd.org/wiki/Connect_and_Disconnect </param>
		Task<ConnectResponse> Connect(ConnectMode onlineConnectMode);

		/// <summary>
		/// Performs the communication to set the DTM offline with the device. Disconnected mode is not set here.
		/// see https://www.fdt-jedd.org/wiki/Connect_and_Disconnect for more information
		/// </summary>
		Task<DisconnectResponse> Disconnect();

		/// <summary>
		/// Reads data from the device with the given frame.
		/// </summary>
		void ReadDataFromDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, Fdt.ProgressCallback progress);

		/// <summary>
		/// Writes data to the device with the given frame.
		/// </summary>
		void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, Fdt.ProgressCallback progress);

		DataFormat DeviceDataFormat { get; }
		DeviceStatus ReadDeviceStatus();
		/// <summary>
		/// Request timeout and retry count can be adapted by HandleCommunicationRequests after
		/// failed or timed-out transactions, so values set here may change.
		/// </summary>
		ushort CommunicationRequestTimeOut { get; set; }
		ushort CommunicationRetryCount { get; set; }
		void ConnectionDisturbed(AbortMessage message);
		/// <summary>
		/// A null timeout leaves the wait length to the implementation.
		/// </summary>
		bool WaitForConnectSignal(int? timeout = null);

		/// <summary>
		/// Handles a communication request<br></br>
		/// Handles one or multiple requests sequential or in parallel.<br></br>
		/// Adapts the current <see cref="ushort">timeout</see> and the CommunicationRetryCount <br></br>
		/// if necessary: `TransactionResponseResult.mTransactionFailed`, `TransactionResponseResult.mCommunicationAssistantCommunicationTimeout`<br></br>
		/// Does not adapt the CommunicationRetryCount when `TransactionResponseResult.mTransactionOmitted`, `TransactionResponseResult.mCommunicationFault`
		/// </summary>
		/// <returns>transactionResponse with adapted timeout and retry count on errors as described above</returns>
		FdtList<TransactionResponse> HandleCommunicationRequests(FdtList<TransactionRequest> transactionRequest, bool sequentialRequests = true, byte maxRetryCount = 1);
	}
}
