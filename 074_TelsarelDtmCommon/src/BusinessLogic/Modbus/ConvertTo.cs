/*
 * Decodes a value from 16-bit register words at a given bit position and bit length.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Modbus
{
    public delegate T ConvertTo<out T>(ushort[] rawData, int bitPosition, int bitLength);
}
