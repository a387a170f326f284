/*
 * Specialises the shared Modbus byte-stream converter for this device. Write requests and private
 * requests get longer timeouts, and private requests get a fixed expected reply length. Replies
 * whose second byte is 70 are returned raw as private responses instead of being decoded by the
 * base class.
 */
using Telsarel.Dtm.Common.BusinessLogic.Modbus;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Communication.CbxAdapters
{
    public class TorteVoModbusByteStreamConverter : ModbusByteStreamConverter
    {
        public override byte[] ConvertToByteStream(ModbusTransactionRequest modbusTransactionRequest, out uint? expectedReponseLength, out uint timeOut)
        {
            // The default for reads and any other request; only the branches below overwrite it.
            timeOut = 1000;
            
            if (modbusTransactionRequest is ModbusWriteMultipleRegistersRequest)
            {
                // Writing multiple registers needs a longer timeout
                timeOut = 3000;
                return base.ConvertToByteStream(modbusTransactionRequest, out expectedReponseLength);
            }
            
            if (modbusTransactionRequest is ModbusWriteSingleRegisterRequest)
            {
                // Add the needed timings for single register writes
                timeOut = 3000;
                return base.ConvertToByteStream(modbusTransactionRequest, out expectedReponseLength);
            }
            
            if (modbusTransactionRequest is ModbusPrivateRequest privateRequest)
            {
                // The second byte of the private request sets the reply length: 58 yields 6, and
                // any other value yields 7, so a request whose byte 1 is 3 expects 7 bytes. The
                // array must hold at least two bytes.
                var function = privateRequest.PrivateRequest[1];
                expectedReponseLength = function == 58 ? 6u : 7u;
                timeOut = 10000;
                return ConvertToBytes(privateRequest);
            }
            
            // All other requests use the standard timeout
            return base.ConvertToByteStream(modbusTransactionRequest, out expectedReponseLength);
        }

        /// <summary>
        /// A reply to a private request (function 70) is handed on as it came.
        /// </summary>
        public override ModbusTransactionResponse ConvertToModbusTransaction(byte[] responseData)
        {
            // Reading index 1 requires a reply of at least two bytes.
            if (responseData[1] == 70)
            {
                return new ModbusPrivateResponse() { PrivateResponse = responseData };
            }

            return base.ConvertToModbusTransaction(responseData);
        }
    }
}
