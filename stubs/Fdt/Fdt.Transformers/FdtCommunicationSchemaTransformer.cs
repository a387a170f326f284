// Stand-in for Fdt.Transformers.FdtCommunicationSchemaTransformer, the Fdt.Transformers framework's base of a communication-schema transformer (only what the parts call).
using System;
using System.Collections.Generic;
using Cynorix.Communication;

namespace Fdt.Transformers
{
    /// <summary>
    /// Maps a protocol's FDT 1.2 communication documents to FDT 2 communication objects and back;
    /// a frame bridging FDT 1.2 and FDT 2 calls it for every connect, transaction and disconnect.
    /// </summary>
    public abstract class FdtCommunicationSchemaTransformer : SchemaTransformer
    {
        public abstract ConnectRequest CreateConnectRequestFromXml(string xmlConnectRequest, string xmlParameterDocument, string fdt121SystemTag, List<Guid> activeProtocolId);

        public abstract AbortMessage CreateAbortFromXml(string message);

        public abstract string CreateAbortXml(Guid communicationReference);

        public abstract CommunicationError CreateCommunicationErrorFromXml(string errorXml);

        public abstract string CreateCommunicationErrorXml(CommunicationError error);

        public abstract string CreateCommunicationErrorXmlForResponses(string systemGuiLabel);

        public abstract string CreateConnectRequestXml(ConnectRequest request);

        public abstract ConnectResponse CreateConnectResponseFromXml(string xmlDocument);

        public abstract string CreateConnectResponseXml(ConnectResponse response);

        public abstract DisconnectRequest CreateDisconnectRequestFromXml(string xmlDocument);

        public abstract string CreateDisconnectRequestXml(DisconnectRequest request);

        public abstract DisconnectResponse CreateDisconnectResponseForAbort(Guid communicationReference);

        public abstract DisconnectResponse CreateDisconnectResponseFromXml(string xmlDocument);

        public abstract string CreateDisconnectResponseXml(DisconnectResponse response);

        public abstract TransactionResponse CreateEmptyTransactionResponse(TransactionRequest transactionRequest);

        public abstract AbortMessage CreateOnAbortMessage(string communicationReference);

        public abstract TransactionRequest CreateTransactionRequestFromXml(string xmlDocument);

        public abstract string CreateTransactionRequestXml(TransactionRequest request, Guid communicationReference);

        public abstract TransactionResponse CreateTransactionResponseFromXml(string xmlDocument);

        public abstract string CreateTransactionResponseXml(TransactionResponse response);

        public abstract TypeOfTransactionRequest GetTypeOfTransactionRequest(string xmlDocument);

        public abstract TypeOfTransactionResponse GetTypeOfTransactionResponse(string xmlDocument);
    }
}
