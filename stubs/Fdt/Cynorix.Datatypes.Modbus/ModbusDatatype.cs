// Stand-in for Cynorix.Datatypes.Modbus.ModbusDatatype, the FDT 2 Modbus annex's Modbus object kinds (only what the parts call).
namespace Cynorix.Datatypes.Modbus
{
    public enum ModbusDatatype
    {
        Coil,
        DiscreteInput,
        HoldingRegister,
        InputRegister,
    }
}
