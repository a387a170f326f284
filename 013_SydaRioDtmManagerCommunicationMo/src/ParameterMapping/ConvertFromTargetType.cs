/*
 * Delegate shape for packing a typed value into registers at a bit position and bit length.
 */
namespace SydaRio.DtmManager.Communication.Modbus.ParameterMapping
{
    public delegate ushort[] ConvertFromTargetType<in TOriginalType>(TOriginalType value, int bitPosition, int bitLength);
}
