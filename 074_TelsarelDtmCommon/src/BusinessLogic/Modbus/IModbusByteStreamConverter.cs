/*
 * Converts Modbus transaction requests to byte streams and reports the expected response length,
 * with one overload also giving a timeout. Also parses response bytes back into a Modbus
 * transaction response.
 */
using Cynorix.Communication;
using Cynorix.Communication.Modbus;

namespace Telsarel.Dtm.Common.BusinessLogic.Modbus
{
    public interface IModbusByteStreamConverter
    {
        byte[] ConvertToByteStream (ModbusTransactionRequest modbusTransactionRequest, out uint? expectedResponseLength);

        byte[] ConvertToByteStream (ModbusTransactionRequest modbusTransactionRequest, out uint? expectedReponseLength, out uint timeOut);        

        ModbusTransactionResponse ConvertToModbusTransaction(byte[] responseData);        
    }

}
