// Stand-in for Cynorix.Dtm.Network.Modbus.ModbusNetworkData, the FDT 2 standard's Modbus network data of a device (it holds no settings the parts change).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network.Modbus
{
    [DataContract]
    public class ModbusNetworkData : ProtocolNetworkData
    {
        protected override bool GetIsWritable()
        {
            return false;
        }
    }
}
