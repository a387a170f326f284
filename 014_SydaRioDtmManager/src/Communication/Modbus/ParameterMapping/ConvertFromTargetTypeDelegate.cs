/*
 * Signature for packing a value into registers at a bit position and length.
 */
namespace SydaRio.DtmManager.Communication.Modbus.ParameterMapping
{
    public delegate ushort[] ConvertFromTargetType<in TOriginalType>(TOriginalType value, int bitPosition, int bitLength);
}
