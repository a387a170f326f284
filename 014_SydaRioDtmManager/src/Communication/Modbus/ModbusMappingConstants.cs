/*
 * Sizes and per-request quantity caps for Modbus coils, inputs and registers, plus the bit widths
 * of the parameter data types expressed in 16-bit register units. For example, BitCountOfInt64Type
 * is 4 × 16 = 64 bits, so such a value spans four registers, while Int32 and Single each span two.
 */
namespace SydaRio.DtmManager.Communication.Modbus
{
    public static class ModbusMappingConstants
    {
        //Modbus related constants
        public const int ByteCountOfOneRegister = 2;
        public const int BitCountOfOneByte = 8;
        public const int BitCountOfOneRegister = 16;
        public const int BitCountOfOneIO = 1;
        public const int RegisterLeastSignificantBitPosition = 0;
        public const int RegisterMostSignificantBitPosition = 15;
        public const int ReadIOsMaximumQuantity = 2000;
        public const int ReadRegistersMaximumQuantity = 125;
        public const int WriteIOsMaximumQuantity = 1968;
        public const int WriteRegistersMaximumQuantity = 123;

        //dtm parameter access related constants
        public const int BitCountOfBoolType = 1;
        public const int BitCountOfInt16Type = BitCountOfOneRegister;
        public const int BitCountOfInt32Type = 2*BitCountOfOneRegister;
        public const int BitCountOfInt64Type = 4*BitCountOfOneRegister;
        public const int BitCountOfSingleType = 2*BitCountOfOneRegister;
        public const int BitCountOfDoubleType = 4*BitCountOfOneRegister;
    }
}
