using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using SydaRio.DtmManager.Communication.Modbus.TransactionCreation;
using SydaRio.DtmManager.Communication.Modbus.TransactionMapping;
using SydaRio.DtmManager.DtmUiMessages.Modbus;

namespace SydaRio.DtmManager.Communication.Modbus
{
    /// <summary>
    /// Modbus transaction manager
    /// </summary>
    public class ModbusTransactionManager
    {
        /// <summary>
        /// Creates the transaction requests using the specified requests.
        /// </summary>
        /// <param name="requests">The requests<see cref="IEnumerable{ModbusServiceRequest}"/>.</param>
        /// <returns>The <see cref="FdtList{TransactionRequest}"/>.</returns>
        public FdtList<TransactionRequest> CreateTransactionRequests(IEnumerable<ModbusServiceRequest> requests)
        {
            // A null sequence is rejected; an empty one gives an empty list.
            if (requests == null)
            {
                throw new ArgumentNullException("requests");
            }

            var transactionRequests = new FdtList<TransactionRequest>();

            foreach (var request in requests)
            {
                // Requests are added in input order, and their responses are mapped later in the
                // order the provider returns them.
                transactionRequests.Add(request.ModbusRequest);
            }

            return transactionRequests;
        }

        /// <summary>
        /// Maps the transaction response to response message.
        /// </summary>
        /// <param name="responses">The responses<see cref="IEnumerable{TransactionResponse}"/>.</param>
        /// <returns>The <see cref="List{ModbusServiceResponse}"/>.</returns>
        public List<ModbusServiceResponse> MapTransactionResponseToResponseMessage(IEnumerable<TransactionResponse> responses)
        {
            if (responses == null)
            {
                throw new ArgumentNullException("responses");
            }

            var modbusResponseMessages = new List<ModbusServiceResponse>();

            // Responses that are not Modbus responses have no Modbus service response; they are
            // left out.
            foreach (var response in responses)
            {
                var modbusResponse = response as ModbusTransactionResponse;
                if (modbusResponse != null)
                {
                    modbusResponseMessages.Add(new ModbusServiceResponse(modbusResponse));
                }
            }

            return modbusResponseMessages;
        }
    }
}
