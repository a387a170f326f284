// Stand-in for the FDT 2 Modbus data type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Datatypes.Modbus
{
    /// <summary>Read Device ID codes of the Modbus Read Device Identification request (function 43 / MEI 14).</summary>
    public enum ModbusReadDeviceIdCode : byte
    {
        Basic = 0x01,
        Regular = 0x02,
        Extended = 0x03,
        IndividualObject = 0x04
    }
}
