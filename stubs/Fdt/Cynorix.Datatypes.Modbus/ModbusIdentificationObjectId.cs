// Stand-in for the FDT 2 Modbus data type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Datatypes.Modbus
{
    /// <summary>
    /// Object ids of Modbus Read Device Identification: the basic and regular objects 0x00..0x06 and the
    /// device's extended (private) objects from 0x80: the product information first, then one object per
    /// powered module.
    /// </summary>
    public enum ModbusIdentificationObjectId : byte
    {
        VendorName = 0x00,
        ProductCode = 0x01,
        MajorMinorRevision = 0x02,
        VendorUrl = 0x03,
        ProductName = 0x04,
        ModelName = 0x05,
        UserApplicationName = 0x06,
        ProductInformation = 0x80,
        ModulesPoweredFirst = 0x81
    }
}
