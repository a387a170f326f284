/*
 * Implements device communication for a system bus device. Parameter reads and writes become
 * single cyclic module data requests passed to HandleCommunicationRequests, and read results are
 * copied into CoreDeviceModel.CoreData. Connect and disconnect requests are built on demand from
 * the device model's network data and the inherited CommunicationReference. After each read or
 * write, the progress callback is driven up to 100 percent in one-percent steps with a short sleep
 * between them. A failed read or write is reported to the caller by setting ParameterDetails to
 * null.
 */
using Fdt;
using Cynorix.Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using Telsarel.Datatypes.URSystemBus;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Core.Shared;
using Cynorix.Dtm.CommonComponent.Contract;
using Telsarel.Datatypes.URSystemBus.Network;
using Telsarel.Datatypes.URSystemBus.Communication;
using System.Threading;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.Interfaces;
using Telsarel.Core.DataAccess.Interfaces;

namespace Telsarel.Core.Communications
{
    public class CoreURSystemBusCommunication : CoreDeviceCommunication
    {
        private static readonly ICoreLogger Logger = LogManager<CoreURSystemBusCommunication>.GetLogger();

        public override ConnectRequest ConnectRequest
        {
            get
            {
                // Uses only the first active protocol and its first device address; Byte.Parse
                // needs the address text to be a number from 0 to 255, and an empty list throws.
                var addressInfo = CoreDeviceModel.NetworkData.GetAddressInfo(CoreDeviceModel.NetworkData.ActiveProtocols[0].ProtocolId);
                return new SytemBusConnectRequest(CoreDeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, new SystemBusDeviceAddress(Byte.Parse(addressInfo.DeviceAddresses[0].Address)));
            }
        }
        /// <summary>
        /// Built anew on each get from the current CommunicationReference.
        /// </summary>
        public override DisconnectRequest DisconnectRequest => new SystemBusDisconnectRequest(CommunicationReference, true);
       
        public override AbortMessage GetAbortMessage(Guid communicationRef)
        {
            // Carries the reference with an empty abort details list.
            return new SystemBusAbortMessage(communicationRef, new FdtList<AbortDetails>());
        }
        public override void ReadDataFromDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            var coreParameterData = CoreDeviceModel.CoreData;
            var progressInfo = new ProgressInfo(0);

            var requestParameterIdGroupValue = new List<KeyValuePair<string, (string, string)>>();

            // For each requested key, collects matching properties that have protocol info and are
            // readable, pairing the key with its current value and the value of its DataGroup
            // protocol entry.
            parameterData.ParameterDetails.ForEach(p => requestParameterIdGroupValue.AddRange(
                        coreParameterData.CoreDataProperties.Where(c => c.Key == p.Key && c.Value.ProtocolInfo != null && c.Value.DataItem.IsReadable)
                        .Select(cdp => new KeyValuePair<string, (string, string)>(cdp.Key, (cdp.Value.Value, cdp.Value.ProtocolInfo.CoreProtocolEntries.Find(e => e.Name == "DataGroup").Value)))));
            
            //Read module specific parameters
            if (requestParameterIdGroupValue.Any())
            {
                // Nothing is sent when no requested key qualifies, and ParameterDetails is then
                // left unchanged.
                var transactionResponseList = this.HandleCommunicationRequests(new FdtList<TransactionRequest>()
                {
                   new SystemBusCyclicModuleDataReadRequest()
                   {
                        // Groups by DataGroup value, so keys A and B in one group and C in another
                        // give two SystemBusParameterIdGroup entries in the same request.
                        RequestParameterIdGroupValue = requestParameterIdGroupValue.GroupBy(g => g.Value.Item2, (key, group) => new SystemBusParameterIdGroup(key, group)).ToList()
                   }
                });

                // A null response list, or a first response of another type, counts as failure.
                if (transactionResponseList?[0] is SystemBusCyclicModuleDataReadResponse cycResponse)
                {
                    foreach (var parameter in cycResponse.parameterIdValues)
                    {
                        // Each returned value updates both the stored property and the caller's
                        // ParameterDetails entry; AcceptChanges runs once after all values are
                        // copied.
                        coreParameterData.CoreDataProperties.First(c => c.Key == parameter.Key).Value.SetInternalValue(parameter.Value);
                        parameterData.ParameterDetails[parameter.Key] = parameter.Value;
                    }
                    coreParameterData.AcceptChanges();
                }
                else
                {
                    // Failure reaches the caller only through this null; no exception is thrown.
                    parameterData.ParameterDetails = null;
                }
            }

            // i and PercentComplete rise together, so the loop runs 100 minus the start value
            // times: 100 steps of about 10 ms from 0 here, and 90 from 10 in WriteDataToDevice.
            for (int i = progressInfo.PercentComplete; i < 100; i++)
            {
                progressInfo.PercentComplete++;
                progress?.Invoke(progressInfo, null);
                Thread.Sleep(10);
            }
        }

        public override void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            var coreParameterData = CoreDeviceModel.CoreData;
            var progressInfo = new ProgressInfo(0);

            var moduleParamWriteRequests = new List<KeyValuePair<string, string>>();

            // Only writable properties whose DataGroup entry is "ModuleParameter" are sent, each
            // as its key and current value.
            parameterData.ParameterDetails.ForEach(p => moduleParamWriteRequests.AddRange(
                        coreParameterData.CoreDataProperties.Where(c => c.Key == p.Key && c.Value.ProtocolInfo != null && c.Value.DataItem.IsWritable && c.Value.ProtocolInfo.CoreProtocolEntries.Find(e => e.Name == "DataGroup" && e.Value == "ModuleParameter") != null)
                        .Select(cdp => new KeyValuePair<string,  string>(cdp.Key, cdp.Value.Value))));

            progressInfo.PercentComplete += 10;
            progress?.Invoke(progressInfo, null);

            // The request is sent even when no property qualifies, carrying an empty dictionary.
            var requestWriteResponse = this.HandleCommunicationRequests(new FdtList<TransactionRequest>()
            {
                new SystemBusCyclicModuleDataWriteRequest()
                    { parameterIds = moduleParamWriteRequests.ToDictionary(x => x.Key, x => x.Value) },
            });

            // Success is judged only by a non-null response list; its contents are not inspected.
            if (requestWriteResponse != null)
            {
                coreParameterData.AcceptChanges();
            }
            else
            {
                parameterData.ParameterDetails = null;
                Logger.Error("Error writing to device.", nameof(WriteDataToDevice));
            }

            for (int i = progressInfo.PercentComplete; i < 100; i++)
            {
                progressInfo.PercentComplete++;
                progress?.Invoke(progressInfo, null);
                Thread.Sleep(10);
            }
        }

        /// <summary>The device reports no status of its own; a connected device counts as ready.</summary>
        public override Cynorix.Dtm.DeviceStatus ReadDeviceStatus()
        {
            return new Cynorix.Dtm.DeviceStatus(Cynorix.Dtm.StatusFlag.READY | Cynorix.Dtm.StatusFlag.OK);
        }
    }
}
