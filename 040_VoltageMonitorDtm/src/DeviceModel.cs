using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using System;
using System.Linq;
using Telsarel.Core.Communications;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.Core.DataAccess.Interfaces;
using VoltageMonitor.Dtm.DataAccess;

namespace VoltageMonitor.Dtm
{
    [DtmDeviceModel()]
    public class DeviceModel : CoreDeviceModel
    {
        public DeviceModel() : base(new VoltageMonitorDataSet(), new VoltageMonitorCommunication())
        {

            // Must set the value functions for Modbus function.
            var holdingRegisterFunction = ((CoreCbxCommunication)base.CoreDeviceCommunication).ModbusFunctions.First(f => f.FunctionCode == (byte)3);
            // The value starts after the first three response bytes, and its length is the byte
            // count at index 2. The base read turns the bytes into machine order.
            holdingRegisterFunction.GetValue = (map, data) => { return data.Skip(3).Take(data[2]).ToArray(); };

            // Function code 4 gets the same extraction as code 3, so both read paths decode values
            // alike.
            var inputRegisterFunction = ((CoreCbxCommunication)base.CoreDeviceCommunication).ModbusFunctions.First(f => f.FunctionCode == (byte)4);
            inputRegisterFunction.GetValue = (map, data) => { return data.Skip(3).Take(data[2]).ToArray(); };
        }
    }
}
