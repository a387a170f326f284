/*
 * Writes parameter data through the base class, then sends one batch that turns connection
 * detection off, sends a Modbus reset frame and turns detection back on. The reset frame is built
 * from the device address in the model's protocol info, plus a function code, register, value and
 * CRC. Failed responses are logged and not raised to the caller.
 */
using Fdt;
using Cynorix.Communication;
using System.Collections.Generic;
using System.Linq;
using Telsarel.Core;
using Telsarel.Core.Communications;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Datatypes.Cbx.Communication;
using Telsarel.Core.Shared;

namespace Telsarel.TemperatureMonitor.Dtm
{
    public class TemperatureMonitorCommunication : CoreCbxCommunication
    {
        #region Methods

        public override void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            
            base.WriteDataToDevice(parameterData, frameInvoked, progress);

            // The reset request sits between the two detection requests, with the "false" request
            // first and the "true" request last.
            var transactionRequests = new FdtList<TransactionRequest>()
                {
                    new CbxChangeConnectionDetectionRequest()
                    {
                         Data = "false"
                    },
                    new CbxModbusTransactionRequest()
                    {
                        Data = CreateResetFunction(),
                        Id = "Reset",
                        Timeout = null
                    },
                    new CbxChangeConnectionDetectionRequest()
                    {
                        Data = "true"
                    },
                };

            var ar = ParentCommunication.BeginCommunicationRequest(transactionRequests, DtmRuntimeInformation.DtmSystemTag, null, null, null);
            // This call waits for the request started above and returns its responses.
            var responses = ParentCommunication.EndCommunicationRequest(ar);

            foreach (var resp in responses.OfType<TransactionResponse>())
            {
                // Errors are only logged, so the method still returns normally when the reset
                // fails.
                if (resp.ErrorInformation != null)
                {
                    Logger.Error(string.Format("Error writing value of {0} to device. Error: {1}", resp.Id, resp.ErrorInformation.ErrorDescriptor), "WriteDataToDevice");
                }
            }
        }

        private string DeviceAddress()
        {
            // First throws if no property has protocol info or that property has no
            // "DeviceAddress" entry.
            return CoreDeviceModel.CoreData.CoreDataProperties.Values.First(p => p.ProtocolInfo != null)
                .ProtocolInfo.CoreProtocolEntries.First(e => e.Name == "DeviceAddress").Value;
        }

        private byte[] CreateResetFunction()
        {
            var buffer = new List<byte>();
            buffer.AddRange(Utilities.ConvertToByteArray<byte>(DeviceAddress())); // slave address of the data model's requests
            buffer.AddRange(Utilities.ConvertToByteArray<byte>("0x06")); // command code / command identifier for write to single register
            buffer.AddRange(Utilities.ConvertToByteArray<ushort>("0x201")); // register address
            buffer.AddRange(Utilities.ConvertToByteArray<ushort>("0x00AA")); // data input value for the reset
            // The CRC covers the six bytes added so far, so it has to be appended after every
            // other field.
            buffer.AddRange(Utilities.ComputeCrc(buffer));
            return buffer.ToArray();
        }

        #endregion
    }
}
