/*
 * Keeps a fixed list of online parameters refreshed by handing all the work to one common update
 * service built in the constructor. That service gets the CANopen internal communication, the
 * device communication, the parameter id list, the event aggregator, the logger and the value
 * 1000. StartAsync and StopAsync only forward to it, so start and stop behaviour is whatever the
 * wrapped service does.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cynorix.Dtm.CommonComponent.Contract;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
	/// <summary>
	/// Cyclic update service for the device's online parameters.
	/// </summary>
	public class CmOnlineDataUpdateService : IOnlineDataUpdateServiceAsync
	{
		/// <summary>
		/// Ids of the online parameters the wrapped service refreshes. The list is static, so every
		/// instance passes the same list.
		/// </summary>
		private static readonly IEnumerable<string> ParametersToUpdate = new[]
		{
			"ApplicationParameterHash",
			"NE107PrimDiagStatus01To08",
			"DeviceOperationTime",
			"NE107DeviceStatus",

			"AIValue",
			"AIState",
			"ConnectedDeviceOperationState",
			"ConnectedDeviceStartsCount",
			"ConnectedDeviceOperationTime",

			"AlarmAndRelayStatus",
			"HighHighLimitAlarmsCount",
			"HighLimitAlarmsCount",
			"LowLimitAlarmsCount",
			"LowLowLimitAlarmsCount",
			"LimitAlarmMaxValue",
			"LimitAlarmMinValue",

			"AOValue",
		};

		private readonly IOnlineDataUpdateServiceAsync _wrappedCore;

		public CmOnlineDataUpdateService(
			IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> communication,
			IDeviceCommunicationAsync deviceCommunication,
			IEventAggregator eventAggregator,
			IDtmLogger logger)
		{
			// The wrapped service is created once per instance and is the only state this class
			// holds.
			_wrappedCore =
				new CommonOnlineDataUpdateService<CanOpenTransactionRequest, CanOpenTransactionResponse>(
					communication,
					1000,
					deviceCommunication,
					ParametersToUpdate,
					eventAggregator,
					logger);
		}

		public Task StartAsync()
		{
			return _wrappedCore.StartAsync();
		}

		public Task StopAsync()
		{
			return _wrappedCore.StopAsync();
		}
	}
}
