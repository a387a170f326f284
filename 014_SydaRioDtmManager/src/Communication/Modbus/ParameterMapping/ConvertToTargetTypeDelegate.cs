/*
 * Signature for reading a typed value out of raw registers at a bit position and length.
 */
namespace SydaRio.DtmManager.Communication.Modbus.ParameterMapping
{
    public delegate TTargetType ConvertToTargetType<out TTargetType>(ushort[] rawData, int bitPosition, int bitLength);
}
