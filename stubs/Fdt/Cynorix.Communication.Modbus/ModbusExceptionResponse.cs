// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Modbus
{
    /// <summary>A Modbus exception answer: the function code with bit 7 set and the exception code.</summary>
    public class ModbusExceptionResponse : ModbusTransactionResponse
    {
        public ModbusExceptionResponse(byte functionCode, byte exceptionCode)
        {
            ExceptionFunctionCode = functionCode;
            ExceptionCode = exceptionCode;
        }

        public byte ExceptionFunctionCode { get; }

        public override byte FunctionCode => ExceptionFunctionCode;

        public byte ExceptionCode { get; }
    }
}
