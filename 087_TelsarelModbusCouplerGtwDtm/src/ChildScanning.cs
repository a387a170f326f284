/*
 * Finds the modules attached behind a Modbus coupler by sending Read Device Identification
 * requests one at a time through the device's communication object. An extended request for the
 * product information object comes first, and its ASCII text gives the number of powered modules.
 * Each module is then queried on its own, with object ids starting at ModulesPoweredFirst and
 * rising by one per module. Each answer that succeeds becomes one scan entry in the returned list,
 * and a failed module is skipped without ending the scan.
 */
using System.Linq;

using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Datatypes.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

using Telsarel.Core.Communications;
using Telsarel.Core.Interfaces;
using Telsarel.Datatypes.URSystemBus.Dtm;
using Telsarel.Datatypes.URSystemBus.Network;

namespace Telsarel.ModbusCouplerGtw.Dtm
{
    public class ChildScanning : CoreChildScanning
    {
        #region Properties

        /// <summary>
        /// The cast throws InvalidCastException if the core model's communication object is not a
        /// ModbusCouplerCommunication.
        /// </summary>
        private ModbusCouplerCommunication deviceCommunication => (ModbusCouplerCommunication)CoreDeviceModel.CoreDeviceCommunication;

        #endregion

        public ChildScanning(ICoreDeviceModel coreDeviceModel) : base(coreDeviceModel)
        {
        }

        /// <summary>
        /// Returns an empty list when the first identification request gets no Modbus response or
        /// gets one carrying error information.
        /// </summary>
        protected override FdtList<DeviceScanInfo> Scan(string channelId, ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, DtmOperationCancellationToken token)
        {
            FdtList<DeviceScanInfo> deviceScanInfoList = new();

            ModbusReadDeviceIdentificationRequest modbusDevicePIDRequest = new()
            {
                ObjectId = (byte)ModbusIdentificationObjectId.ProductInformation,
                ReadDeviceIdCode = (byte)ModbusReadDeviceIdCode.Extended
            };

            // Only the first ModbusTransactionResponse in the returned list is used, and a null
            // ErrorInformation counts as success.
            if (deviceCommunication.HandleCommunicationRequests(new FdtList<TransactionRequest> { modbusDevicePIDRequest }, true, 1).OfType<ModbusTransactionResponse>().FirstOrDefault() is ModbusTransactionResponse modbusDevicePIDResponse && modbusDevicePIDResponse.ErrorInformation == null)
            {
                // The first identification object holds the module count as ASCII digits, for
                // example "3", which is converted to the byte 3.
                if (modbusDevicePIDResponse is ModbusReadDeviceIdentificationResponse modbusReadDeviceIdentification && modbusReadDeviceIdentification.ModbusIdentificationObjects != null)
                {
                    // Get the number of modules powered
                    byte modulesPowered = System.Convert.ToByte(System.Text.Encoding.ASCII.GetString(modbusReadDeviceIdentification.ModbusIdentificationObjects.First().ObjectValue));

                    // Reset object id to start scanning the modules
                    byte indexOfModuleOffset = (byte)ModbusIdentificationObjectId.ModulesPoweredFirst;

                    // With three modules, i runs 0, 1 and 2, giving bus addresses 1 to 3 and
                    // object ids ModulesPoweredFirst to ModulesPoweredFirst + 2.
                    for (byte i=0; i<modulesPowered; i++)
                    {
                        modbusDevicePIDRequest = new ModbusReadDeviceIdentificationRequest()
                        {
                            ObjectId = indexOfModuleOffset,
                            ReadDeviceIdCode = (byte)ModbusReadDeviceIdCode.IndividualObject
                        };

                        // Each module needs its own round trip, with the same response checks as
                        // the first request.
                        if (deviceCommunication.HandleCommunicationRequests(new FdtList<TransactionRequest> { modbusDevicePIDRequest }, true, 1).OfType<ModbusTransactionResponse>().FirstOrDefault() is ModbusTransactionResponse moduleResponse && moduleResponse.ErrorInformation == null)
                        {
                            if (moduleResponse is ModbusReadDeviceIdentificationResponse moduleIdentification)
                            {
                                SystemBusDeviceScanInfo systemBusDeviceScanInfo = new();

                                // When the response has no identification objects, the entry is
                                // still added but only BusProtocolVersion is set.
                                if (moduleIdentification.ModbusIdentificationObjects != null)
                                {
                                    // The module text is comma-separated, and indexes 1, 4 and 5
                                    // are read, so it must hold at least six fields; for
                                    // "a,b,c,d,e,f" the device type is "b", the hardware revision
                                    // is "e" and the software revision is "f".
                                    string[] splittedValues = System.Text.Encoding.ASCII.GetString(moduleIdentification.ModbusIdentificationObjects.First().ObjectValue).Split(',');

                                    // The address is the one-based loop position i + 1, not the
                                    // identification object id.
                                    systemBusDeviceScanInfo.Address = new SystemBusDeviceAddress((byte)(i+1));
                                    systemBusDeviceScanInfo.DeviceTypeId = splittedValues[1];
                                    // The manufacturer id is a fixed string, not read from the
                                    // module.
                                    systemBusDeviceScanInfo.ManufacturerId = "Telsarel";
                                    systemBusDeviceScanInfo.HardwareRevision = splittedValues[4];
                                    systemBusDeviceScanInfo.SoftwareRevision = splittedValues[5];
                                }
                                systemBusDeviceScanInfo.BusProtocolVersion = "1.0";

                                DeviceScanInfo<SystemBusDeviceScanInfo> systemBusDeviceScanInfoToAdd = new(systemBusDeviceScanInfo);
                                deviceScanInfoList.Add(systemBusDeviceScanInfoToAdd);
                            }
                        }
                        // The object id advances even when a module's request fails, which keeps
                        // it in step with i for the modules that follow.
                        indexOfModuleOffset++;
                    }                    
                }
            }

            return deviceScanInfoList;
        }
    }
}
