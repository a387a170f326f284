/*
 * Supplies the Modbus-specific parts of a communication provider. A device-type check sets the
 * result Supported on any non-null operation without contacting the device. A connect request is
 * built from the DTM system tag, Constants.ModbusSerialProtocolId and serial device address 1. A
 * disconnect request wraps the communication reference it is given.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Modbus
{
	using System;
   using Cynorix.Communication;
   using Cynorix.Communication.Modbus;
   using Cynorix.Dtm;
   using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
   using Cynorix.Dtm.Network.Modbus;
   using SydaRio.DtmManager.Communication;
   using SydaRio.DtmManager.FdtIntegration;

	public class CbxModbusCommunicationProvider : CommunicationProviderBase
	{
		public CbxModbusCommunicationProvider(DeviceModelBase deviceModel, NetworkDataBase networkDatabase)
			: base(deviceModel)
		{
		}

		protected override void CheckDeviceType(ManualDtmOperation<DeviceTypeCheckResult> operation, Guid communicationReference)
		{
			if (operation == null)
			{
				throw new ArgumentNullException("operation");
			}

			operation.SetResult(DeviceTypeCheckResult.Supported);
		}

		protected override ConnectRequest CreateConnectRequest()
		{
			// The serial address is fixed at 1, so every connect request built here names that
			// address whatever the device model holds.
			return new ModbusConnectRequest(DeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, Constants.ModbusSerialProtocolId, new ModbusDeviceSerialAddress(1));
		}

		protected override DisconnectRequest CreateDisconnectRequest(Guid communicationReference)
		{
			return new ModbusDisconnectRequest(communicationReference);
		}
	}
}
