using System;
using Cynorix.Communication.Modbus;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// Interface for a service that converts byte streams to modbus telegrams and vice versa.
    /// </summary>
    public interface IModbusByteStreamConverter
    {
        /// <summary>
        /// Converts a byte stream to a modbus telegram.
        /// </summary>
        /// <param name="responseData">The response data.</param>
        /// <returns>The converted telegram</returns>
        ModbusTransactionResponse ConvertToModbusTransaction(byte[] responseData);

        /// <summary>
        /// Converts a modbus request to a byte array.
        /// </summary>
        /// <param name="modbusTransactionRequest">The modbus transaction request.</param>
        /// <param name="expectedResponseLength">The calculated response length</param>
        /// <returns>Byte array representing the request</returns>
        byte[] ConvertToByteStream(ModbusTransactionRequest modbusTransactionRequest, out uint? expectedResponseLength);

        /// <summary>
        /// Converts a modbus request to a byte array and gives the timeout (ms) its reply may take.
        /// </summary>
        byte[] ConvertToByteStream(ModbusTransactionRequest modbusTransactionRequest, out uint? expectedResponseLength, out uint timeOut);
    }
}
