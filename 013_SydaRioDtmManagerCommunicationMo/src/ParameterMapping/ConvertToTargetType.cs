/*
 * Delegate shape for unpacking registers at a bit position and bit length into a typed value.
 */
namespace SydaRio.DtmManager.Communication.Modbus.ParameterMapping
{
    public delegate TTargetType ConvertToTargetType<out TTargetType>(ushort[] rawData, int bitPosition, int bitLength);
}
