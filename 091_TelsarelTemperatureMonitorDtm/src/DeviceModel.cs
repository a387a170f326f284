using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using System.Linq;
using Telsarel.Core.Communications;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Implementations;
using Telsarel.TemperatureMonitor.Dtm.DataAccess;

namespace Telsarel.TemperatureMonitor.Dtm
{
    /// <summary>
    /// The device model of the device.
    /// Contains the device specific data.
    /// </summary>
    [DtmDeviceModel]
    public class DeviceModel : CoreDeviceModel
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceModel"/> class.
        /// The <see cref="TemperatureMonitorDataSet"/> and the <see cref="TemperatureMonitorCommunication"/>
        /// of the DeviceModel are instantiated.
        /// </summary>
        public DeviceModel() : base(new TemperatureMonitorDataSet(), new TemperatureMonitorCommunication())
        {
            ((CoreCbxCommunication)CoreDeviceCommunication).ModbusFunctions.First(f => f.FunctionCode == 3).GetValue = (dict, b) => b.Skip(3).Take(b[2]).ToArray();
            ((CoreCbxCommunication)CoreDeviceCommunication).ModbusFunctions.First(f => f.FunctionCode == 4).GetValue = (dict, b) => b.Skip(3).Take(b[2]).ToArray();
        }
        #endregion
    }
}
