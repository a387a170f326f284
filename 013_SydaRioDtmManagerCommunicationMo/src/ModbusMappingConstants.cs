/*
 * Holds the fixed sizes used when turning Modbus registers and IO points into parameter bits:
 * register and byte widths, the bit-position range inside one register, how many IO points or
 * registers one read or write request may cover, and the bit widths of the supported value types.
 */
namespace SydaRio.DtmManager.Communication.Modbus
{
    public static class ModbusMappingConstants
    {
        public const int ByteCountOfOneRegister = 2;
        public const int BitCountOfOneByte = 8;
        public const int BitCountOfOneRegister = ByteCountOfOneRegister * BitCountOfOneByte;
        public const int BitCountOfOneIO = 1;
        public const int RegisterLeastSignificantBitPosition = 0;
        /// <summary>
        /// Two bytes of eight bits give 16 bits, so bit positions inside one register run from 0 to
        /// 15.
        /// </summary>
        public const int RegisterMostSignificantBitPosition = BitCountOfOneRegister - 1;

        /// <summary>
        /// Largest count of IO points or registers that a single read or write request may cover.
        /// </summary>
        public const int ReadIOsMaximumQuantity = 2000;
        public const int ReadRegistersMaximumQuantity = 125;
        public const int WriteIOsMaximumQuantity = 1968;
        public const int WriteRegistersMaximumQuantity = 123;

        public const int BitCountOfBoolType = 1;
        public const int BitCountOfInt16Type = 16;
        public const int BitCountOfInt32Type = 32;
        public const int BitCountOfInt64Type = 64;
        public const int BitCountOfSingleType = 32;
        public const int BitCountOfDoubleType = 64;
    }
}
