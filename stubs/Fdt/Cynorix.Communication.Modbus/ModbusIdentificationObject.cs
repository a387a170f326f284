// Stand-in for Cynorix.Communication.Modbus.ModbusIdentificationObject, one object of a Read Device Identification answer.
namespace Cynorix.Communication.Modbus
{
    public class ModbusIdentificationObject
    {
        public byte ObjectId { get; set; }

        public byte[] ObjectValue { get; set; }
    }
}
