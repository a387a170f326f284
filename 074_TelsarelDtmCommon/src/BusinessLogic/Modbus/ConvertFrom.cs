/*
 * Encodes a value into 16-bit register words at a given bit position and bit length.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Modbus
{
    public delegate ushort[] ConvertFrom<in T>(T value, int bitPosition, int bitLength); 
}
