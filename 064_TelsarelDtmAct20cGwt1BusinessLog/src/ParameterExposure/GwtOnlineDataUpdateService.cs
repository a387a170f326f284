/*
 * Keeps a fixed set of gateway parameters refreshed from the device by handing them to a common,
 * Modbus-typed update service that the constructor builds. The class holds no state of its own
 * beyond that wrapped service. Its start and stop calls pass straight through, so any rule about
 * their order or repetition belongs to the wrapped service. The parameter list and the value 1000
 * are fixed at construction and cannot be changed afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.CommonComponent.Contract;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Implements a background service that continuously updates online data from the device.
    /// It periodically reads parameter values from the connected device and updates the local data model.
    /// </summary>
    internal class GwtOnlineDataUpdateService : IOnlineDataUpdateServiceAsync
    {
        #region Fields
        /// <summary>
        /// Being static and readonly, this one array is shared by every instance. It is the whole
        /// selection the wrapped service receives, so a name added or removed here changes what
        /// gets refreshed for each service built afterwards.
        /// </summary>
        private static readonly IEnumerable<string> ParametersToUpdate = new[]
        {
            "GatewayConfigHashValue",
            "StationConfigHashValue",
            "NE107DeviceStatusGateway",
            "NE107PrimDiagStatus01NewCCDevice",
            "NE107PrimDiagStatus02MissingCCDevice",
            "NE107PrimDiagStatus03InvalidCCDevice",
            "NE107PrimDiagStatus04DuplicateCCDeviceAddress",
            "NE107PrimDiagStatus05GatewayFault",
            "NE107PrimDiagStatus06NoLinkAtRemoteBus",
            "NE107PrimDiagStatus07SyncInProgress",
            "NE107PrimDiagStatus08LocalBusCommDisturbed",
            "PowerStatusLEDStatus",
            "StationStatusLEDStatus",
            "DeviceOperationTime",
            "ActiveIPv4Address",
            "ActiveIPv4DefaultGateway",
            "ActiveIPv4SubnetMask",
            "LockDevice",
            "NE107StationStatus",
            "CCDeviceNE107DeviceStatus01",
            "CCDeviceNE107DeviceStatus02",
            "CCDeviceNE107DeviceStatus03",
            "CCDeviceNE107DeviceStatus04",
            "CCDeviceNE107DeviceStatus05",
            "CCDeviceNE107DeviceStatus06",
            "CCDeviceNE107DeviceStatus07",
            "CCDeviceNE107DeviceStatus08",
            "CCDeviceNE107DeviceStatus09",
            "CCDeviceNE107DeviceStatus10",
            "CCDeviceNE107DeviceStatus11",
            "CCDeviceNE107DeviceStatus12",
            "CCDeviceNE107DeviceStatus13",
            "CCDeviceNE107DeviceStatus14",
            "CCDeviceNE107DeviceStatus15",
            "CCDeviceNE107DeviceStatus16",
            "CCDeviceNE107DeviceStatus17",
            "CCDeviceNE107DeviceStatus18",
            "CCDeviceNE107DeviceStatus19",
            "CCDeviceNE107DeviceStatus20",
            "CCDeviceNE107DeviceStatus21",
            "CCDeviceNE107DeviceStatus22",
            "CCDeviceNE107DeviceStatus23",
            "CCDeviceNE107DeviceStatus24",
            "CCDeviceNE107DeviceStatus25",
            "CCDeviceNE107DeviceStatus26",
            "CCDeviceNE107DeviceStatus27",
            "CCDeviceNE107DeviceStatus28",
            "CCDeviceNE107DeviceStatus29",
            "CCDeviceNE107DeviceStatus30",
            "CCDeviceNE107DeviceStatus31",
            "CCDeviceNE107DeviceStatus32"
        };

        /// <summary>
        /// Assigned once in the constructor and never replaced, so every start and stop on this
        /// instance reaches the same common service.
        /// </summary>
        private readonly IOnlineDataUpdateServiceAsync _wrappedCore;
        #endregion

        #region Miscellaneous
        /// <summary>
        /// Initializes a new instance of the <see cref="GwtOnlineDataUpdateService"/> class.
        /// </summary>
        /// <param name="communication"> The internal communication </param>
        /// <param name="deviceCommunication"> The device communication </param>
        /// <param name="eventAggregator"> The event aggregator </param>
        /// <param name="logger"> The logger </param>
        public GwtOnlineDataUpdateService(IInternalModbusCommunication communication, IDeviceCommunicationAsync deviceCommunication,
            IEventAggregator eventAggregator, IDtmLogger logger)
        {
            // The generic arguments bind the common service to Modbus transaction request and
            // response types. The parameter list and the value 1000 are passed on unchanged, with
            // no checking done here.
            _wrappedCore = new CommonOnlineDataUpdateService<ModbusTransactionRequest, ModbusTransactionResponse>(communication,
                1000, deviceCommunication, ParametersToUpdate, eventAggregator, logger);
        }
        #endregion

        #region Public Methods
        /// <inheritdoc />
        public Task StartAsync()
        {
            // The wrapped task is returned without awaiting, so a failure surfaces only where the
            // caller awaits it.
            return _wrappedCore.StartAsync();
        }

        /// <inheritdoc />
        public Task StopAsync()
        {
            // This likewise forwards the wrapped task unawaited. Stopping therefore completes
            // exactly when the common service reports it has stopped.
            return _wrappedCore.StopAsync();
        }
        #endregion
    }
}
