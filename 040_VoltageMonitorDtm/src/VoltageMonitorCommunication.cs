/*
 * Adds a device reset after every parameter write and repairs parameters that fail validation
 * after a read. A write first runs the base write, then sends one batch through the parent
 * communication: connection detection off, a raw Modbus reset frame, then connection detection on.
 * The batch is built by CreateResetFunction, which takes the slave address from the data model's
 * protocol info. A read first runs the base read; if the core data then reports errors, each
 * requested parameter whose internal validation failed gets a fallback value in both the core data
 * and the caller's parameter details, and the changes are then accepted.
 */
using Cynorix.Communication;
using System.Collections.Generic;
using Fdt;
using System.Linq;
using Telsarel.Core.Communications;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Datatypes.Cbx.Communication;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess;
using VoltageMonitor.Dtm.DataAccess;

namespace VoltageMonitor.Dtm
{
    public class VoltageMonitorCommunication : CoreCbxCommunication
    {
        public override void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            // The base write runs before the reset batch, so the reset frame goes out only after
            // the base write returns.
            base.WriteDataToDevice(parameterData, frameInvoked, progress);

            // Create communication requests per function.
            FdtList<TransactionRequest> requests = new FdtList<TransactionRequest>();
            requests.Add(new CbxChangeConnectionDetectionRequest
            {
                Data = "false"
            });
            requests.Add(new CbxModbusTransactionRequest
                {
                    Data = CreateResetFunction(),
                    Id = "Reset",
                    Timeout = null
                }
            );
            requests.Add(new CbxChangeConnectionDetectionRequest
            {
                Data = "true"
            });

            // Invoke the COMSERVER.
            var asyncResult = ParentCommunication.BeginCommunicationRequest(requests, DtmRuntimeInformation.DtmSystemTag, null, null, null);

            foreach (TransactionResponse item in (ParentCommunication.EndCommunicationRequest(asyncResult)))
            {
                // A failed response is only logged, and the loop goes on to the next one; the
                // method itself still returns normally.
                if (item.ErrorInformation != null)
                {
                    Logger.Error(string.Format("Error writing value of {0} to device. Error: {1}", item.Id, item.ErrorInformation.ErrorDescriptor), "WriteDataToDevice");
                }
            }
        }

        public override void ReadDataFromDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            base.ReadDataFromDevice(parameterData, frameInvoked, progress);

            ICoreParameterData coreData = CoreDeviceModel.CoreData;

            if (coreData.HasErrors)
            {
                // The keys are copied into a list so the loop can assign into ParameterDetails
                // while it iterates.
                List<string> parameterKeys = new List<string>(parameterData.ParameterDetails.Keys);
                foreach (var parameterKey in parameterKeys)
                {
                    // First throws if a requested key has no matching core data property.
                    var internalValidationCoreDataProperty = coreData.CoreDataProperties.First(p => p.Key == parameterKey);

                    if (internalValidationCoreDataProperty.Value.InternalValidationFailed)
                    {
                        var value = internalValidationCoreDataProperty.Value.Value;

                        // Only these four keys get a fallback. Any other failed parameter keeps
                        // its current value, which is then stored again below.
                        if (internalValidationCoreDataProperty.Key == "InputRange")
                        {
                            value = "6";
                        }
                        else if (internalValidationCoreDataProperty.Key == "UpperLimit")
                        {
                            // Set up default upper limit values depending on the input range.
                            var inputRange = coreData.CoreDataProperties.First(p => p.Key == "InputRange").Value.Value;

                            // The limit follows the current InputRange value: for example, "7"
                            // gives "60". An InputRange value that is not listed leaves the failed
                            // value unchanged.
                            if (inputRange == "1")      // -30V - 30V
                            {
                                value = "30";
                            }
                            else if ((inputRange == "2") || (inputRange == "7")) // -60V - 60V
                            {
                                value = "60";
                            }
                            else if (inputRange == "3") // -150V - 150V
                            {
                                value = "150";
                            }
                            else if ((inputRange == "4") || (inputRange == "9")) // -300V - 300V
                            {
                                value = "300";
                            }
                            else if ((inputRange == "5") || (inputRange == "10")) // -440V - 440V
                            {
                                value = "440";
                            }
                            else if(inputRange == "6")   // -660V - 660V
                            {
                                value = "660";
                            }
                            else if (inputRange == "8") // -144V - 144V
                            {
                                value = "144";
                            }    
                        }
                        else if (internalValidationCoreDataProperty.Key == "LowerLimit")
                        {
                            // 0V is default
                            value = "0";
                        }
                        else if (internalValidationCoreDataProperty.Key == "OutputSignalType")
                        {
                            value = "0";
                        }

                        // The fallback is written both to the core data and to the caller's
                        // details so that the two agree.
                        internalValidationCoreDataProperty.Value.SetInternalValue(value);
                        parameterData.ParameterDetails[parameterKey] = value;
                    }
                }
                // This runs only when errors were reported, and once for all keys rather than once
                // per repaired parameter.
                coreData.AcceptChanges();
            }
        }

        private string DeviceAddress()
        {
            // The address comes from the first property that has protocol info, and that property
            // must have a "DeviceAddress" entry, or First throws.
            return CoreDeviceModel.CoreData.CoreDataProperties.Values.First(p => p.ProtocolInfo != null)
                .ProtocolInfo.CoreProtocolEntries.First(e => e.Name == "DeviceAddress").Value;
        }

        /// <summary>
        /// The frame is one address byte, one function byte and two 16-bit values, followed by a
        /// CRC.
        /// </summary>
        private byte[] CreateResetFunction()
        {
            List<byte> command = new List<byte>();

            // The slave address is the one the data model's requests go to.
            command.AddRange(Utilities.ConvertToByteArray<byte>(DeviceAddress()));
            command.AddRange(Utilities.ConvertToByteArray<byte>("0x06"));
            command.AddRange(Utilities.ConvertToByteArray<ushort>("0x0200"));
            command.AddRange(Utilities.ConvertToByteArray<ushort>("0x0003"));
            // The CRC is computed over every byte added so far, so it must be appended last.
            command.AddRange(Utilities.ComputeCrc(command));
            
            return command.ToArray();
        }
    }
}
