using Cynorix.Communication.Modbus;
using Telsarel.Dtm.Common.BusinessLogic.Modbus;


namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Communication.CbxAdapters
{
    /// <summary>
    /// Adds private request and reply handling on top of the standard Modbus conversion.
    /// </summary>
    public class Act20pPriveLorModbusByteStreamConverter : ModbusByteStreamConverter
    {
        /// <summary>
        /// Converts a <see cref="ModbusTransactionRequest"/> into a one-dimensional byte array which could be sent along the Modbus media line.
        /// Casts the request to a <see cref="Fdt.Communication.Modbus.ModbusPrivateRequest"/> to forward it to the converter.
        /// </summary>
        /// <param name="modbusTransactionRequest">Contains the <see cref="ModbusTransactionRequest"/> which shall be converted</param>
        /// <param name="expectedReponseLength">Response length in bytes after conversion</param>
        /// <returns>Returns the byte sequence constructed out of the <see cref="ModbusTransactionRequest"/></returns>
        public override byte[] ConvertToByteStream(ModbusTransactionRequest modbusTransactionRequest, out uint? expectedReponseLength, out uint timeOut)
        {
            // Default timeout 1000ms
            timeOut = 1000;

            // Only private requests get the special reply length and timeout; anything else falls
            // through to the standard conversion.
            var privateRequest = modbusTransactionRequest as ModbusPrivateRequest;

            if (privateRequest == null)
            {
                // Non-private requests keep the 1000 ms default timeout set above.
                return base.ConvertToByteStream(modbusTransactionRequest, out expectedReponseLength);
            }

            // The second byte of the private request selects the expected reply length; the array
            // must hold at least two bytes or this index throws.
            if (privateRequest.PrivateRequest[1] == 0x11)
            {
                // Reply length depends on the second request byte: 0x11 expects 5 bytes, 0x00
                // expects 6, any other value expects 7.
                expectedReponseLength = 5;
            }
            else if (privateRequest.PrivateRequest[1] == 0x00)
            {
                expectedReponseLength = 6;
            }
            else
            {
                //Erwartete Länge ist 7 wenn kein spezieller Case vorliegt.
                expectedReponseLength = 7;
            }

            // Special timeout for private modbus request
            timeOut = 20000;

            // The long timeout is assigned before conversion, so every private request waits up to
            // 20000 ms, twenty times the default.
            var converted = base.ConvertToBytes(privateRequest);

            return converted;
        }

        /// <summary>
        /// Converts a response byte arrya to a <see cref="ModbusTransactionResponse"/>
        /// </summary>
        /// <param name="responseData"></param>
        /// <returns></returns>
        public override ModbusTransactionResponse ConvertToModbusTransaction(byte[] responseData)
        {
            // A second byte of 70 marks a private reply; it is passed back whole, without standard
            // parsing, and responseData must hold at least two bytes.
            if (responseData[1] == 70)
            {
                return new ModbusPrivateResponse() { PrivateResponse = responseData };
            }

            return base.ConvertToModbusTransaction(responseData);
        }

    }
}
