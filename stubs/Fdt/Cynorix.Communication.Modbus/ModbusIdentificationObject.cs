// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Modbus
{
    /// <summary>One device identification object: its id and value bytes.</summary>
    public class ModbusIdentificationObject
    {
        public ModbusIdentificationObject(byte objectId, byte[] objectValue)
        {
            ObjectId = objectId;
            ObjectValue = objectValue;
        }

        public byte ObjectId { get; }

        public byte[] ObjectValue { get; }
    }
}
