/*
 * Exchanges Modbus frames with a device through the parent communication channel, reading and
 * writing the parameters held in CoreDeviceModel.CoreData. Each parameter's protocol entries name
 * a read or write function code, which GetModbusFunction maps to an entry of _modbusFunctions;
 * that entry builds the request frame and, on reads, cuts the payload out of the response.
 * ReadDataFromDevice sends one request per parameter and converts each reply into the property's
 * type. WriteDataToDevice builds all write frames first and sends them as one batch. Both report
 * progress through the callback and call AcceptChanges on the core data once, after their loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Datatypes.Cbx.Communication;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt.Exceptions;
using Fdt;
using System.Threading;

namespace Telsarel.Core.Communications
{
    /// <summary>
    /// Class that implement Telsarel.Core.CbxCommunication
    /// </summary>
    /// <seealso cref="Telsarel.Core.CoreDeviceCommunication" />
    public class CoreCbxCommunication : CoreDeviceCommunication
    {
        /// <summary>
        /// The register types of the Modbus protocoll
        /// </summary>
        public enum ModbusRegisterTypes
        {
            InputRegister,
            HoldingRegister
        }

        /// <summary>
        /// Lookup table searched by FunctionCode together with Mode. In CreateFrameFunc, d holds
        /// the parameter's protocol entries by name, v the value to write and t the property type;
        /// reads pass null for both v and t. GetValue receives the same entries and the raw
        /// response bytes and returns the payload, or null when nothing matches.
        /// </summary>
        private readonly List<ModbusFunction> _modbusFunctions = new List<ModbusFunction>()
        {
            new ModbusFunction()
            {
                // Read registers: the response is address, function, byte count, data, so GetValue
                // skips three bytes and takes b[2] bytes. For example, 01 04 04 AA BB CC DD
                // followed by the CRC yields AA BB CC DD.
                FunctionCode = 0x04,
                Mode = FunctionMode.Read,
                CreateFrameFunc = (d, v, t) =>
                {
                    var request = new List<byte>();
                    request.AddRange(d["DeviceAddress"].ConvertToByteArray<byte>()); //DeviceAddress
                    request.AddRange(d["ReadFunction"].ConvertToByteArray<byte>());  //Function
                    request.AddRange(d["RegisterAddress"].ConvertToByteArray<ushort>()); //RegisterAddress
                    request.AddRange(d["RegisterCount"].ConvertToByteArray<ushort>()); //RegisterCount
                    // The CRC is computed over every byte added so far, so it must be appended
                    // last; any field added after it would be outside the checksum.
                    request.AddRange(request.ComputeCrc());  //CRC
                    return request.ToArray();
                },
                GetValue = (d, b) => b.Skip(3).Take(b[2]).ToArray()
            },
            new ModbusFunction()
            {
                FunctionCode = 0x03,
                Mode = FunctionMode.Read,
                CreateFrameFunc = (d, v, t) =>
                {
                    // Same frame layout and response cutting as function 0x04; only the
                    // ReadFunction entry written into the frame differs.
                    var request = new List<byte>();
                    request.AddRange(d["DeviceAddress"].ConvertToByteArray<byte>()); //DeviceAddress
                    request.AddRange(d["ReadFunction"].ConvertToByteArray<byte>()); //Function
                    request.AddRange(d["RegisterAddress"].ConvertToByteArray<ushort>()); //RegisterAddress
                    request.AddRange(d["RegisterCount"].ConvertToByteArray<ushort>()); //RegisterCount
                    request.AddRange(request.ComputeCrc());  //CRC
                    return request.ToArray();
                },
                GetValue = (d, b) => b.Skip(3).Take(b[2]).ToArray()
            },
            new ModbusFunction()
            {
                FunctionCode = 0x06,
                Mode = FunctionMode.Write,
                CreateFrameFunc = (d, v, t) =>
                {
                    // Write single register: the frame carries the value in place of a register
                    // count, and GetValue hands back the whole response unchanged.
                    var request = new List<byte>();
                    request.AddRange(d["DeviceAddress"].ConvertToByteArray<byte>()); //DeviceAddress
                    request.AddRange(d["WriteFunction"].ConvertToByteArray<byte>()); //Function
                    request.AddRange(d["RegisterAddress"].ConvertToByteArray<ushort>()); //RegisterAddress
                    // The value is converted as a short, so it must fit in 16 bits after any
                    // scaling applied in WriteDataToDevice.
                    request.AddRange(v.ConvertToByteArray<short>());  //Value
                    request.AddRange(request.ComputeCrc());  //CRC
                    return request.ToArray();
                },
                GetValue = (d, b) => b
            },
            new ModbusFunction()
            {
                FunctionCode = 0x10,
                Mode = FunctionMode.Write,
                CreateFrameFunc = (d, v, t) =>
                {
                    var request = new List<byte>();
                    request.AddRange(d["DeviceAddress"].ConvertToByteArray<byte>()); //DeviceAddress
                    request.AddRange(d["WriteFunction"].ConvertToByteArray<byte>()); //Function
                    request.AddRange(d["RegisterAddress"].ConvertToByteArray<ushort>()); //RegisterAddress
                    // The value is converted according to the property type t, so the number of
                    // bytes written depends on that type.
                    var bytes = v.ConvertToByteArray(t).ToList();
                    // The register count is half the byte count, e.g. 4 bytes give 2 registers; an
                    // odd count rounds down. It goes through ToString because ConvertToByteArray
                    // is applied to the string form, as with the protocol entries.
                    request.AddRange(((ushort)(bytes.Count/2)).ToString().ConvertToByteArray<ushort>());  //Number of registers
                    // The byte count occupies a single byte of the frame.
                    request.Add((byte)bytes.Count);  //Number of values
                    request.AddRange(bytes);  //Value
                    request.AddRange(request.ComputeCrc());  //CRC
                    return request.ToArray();
                },
                GetValue = (d, b) => b
            },
            new ModbusFunction()
            {
                FunctionCode = 0x2b,
                Mode = FunctionMode.Read,
                CreateFrameFunc = (d, v, t) =>
                {
                    // Read Device Identification request: the MEI type, read code and object id
                    // all come from the protocol entries instead of register fields.
                    var request = new List<byte>();
                    request.AddRange(d["DeviceAddress"].ConvertToByteArray<byte>()); //DeviceAddress
                    request.AddRange(d["ReadFunction"].ConvertToByteArray<byte>());  //Function
                    request.AddRange(d["MEIType"].ConvertToByteArray<byte>()); //MEI type
                    request.AddRange(d["ReadDeviceId"].ConvertToByteArray<byte>()); //ReadDeviceId
                    request.AddRange(d["ObjectId"].ConvertToByteArray<byte>()); //ObjectId
                    request.AddRange(request.ComputeCrc());  //CRC
                    return request.ToArray();
                },
                GetValue = (d, b) =>
                {
                    // Byte 7 of the response holds the number of objects, and the object list
                    // starts at byte 8. Each object is an id byte, a length byte and that many
                    // data bytes.
                    var index = 8;
                    var numObjects = b[7];
                    for (int i = 0; i < numObjects; i++)
                    {
                        var objectId = b[index];
                        index++;
                        var objectLength = b.Skip(index).Take(1).First();
                        index++;
                        // The match is against the ReturnObjectId entry, which is separate from
                        // the ObjectId entry sent in the request.
                        if (objectId == d["ReturnObjectId"].ConvertToByteArray<byte>().First())
                        {
                            return b.Skip(index).Take(objectLength).ToArray();
                        }
                        // Skips this object's data. For example, with objects of lengths 3 and 5,
                        // the second id sits at 8 + 2 + 3 = 13.
                        index += objectLength;
                    }
                    // No object with the wanted id; ReadDataFromDevice logs this and skips the
                    // parameter.
                    return null;
                }
            }
        };

        protected static readonly ICoreLogger Logger = LogManager<CoreCbxCommunication>.GetLogger();

        /// <summary>
        /// The supported Modbus functions
        /// </summary>
        public List<ModbusFunction> ModbusFunctions => _modbusFunctions;

        /// <summary>
        /// <see cref="ICommunication.ConnectRequest"/>
        /// </summary>
        public override ConnectRequest ConnectRequest
        {
            get
            {
                // A new request object is built on each access from the current runtime system tag
                // and identity name.
                return new CbxConnectRequest(DtmRuntimeInformation.DtmSystemTag, DtmRuntimeInformation.DtmIdentity.Name);
            }
        }

        /// <summary>
        /// <see cref="ICommunication.DisconnectRequest"/>
        /// </summary>
        public override DisconnectRequest DisconnectRequest
        {
            get
            {
                return new CbxDisconnectRequest(DtmRuntimeInformation.DtmSystemTag, true);
            }
        }

        /// <summary>
        /// <see cref="CommunicationDtm.GetAbortMessage(Guid)"/>
        /// </summary>
        /// <param name="communicationRef"><see cref="CommunicationDtm.GetAbortMessage(Guid)"/></param>
        /// <returns><see cref="CommunicationDtm.GetAbortMessage(Guid)"/></returns>
        public override AbortMessage GetAbortMessage(Guid communicationRef)
        {
            // Carries an empty list of abort details.
            return new CbxAbortMessage(communicationRef, new FdtList<AbortDetails>());
        }

        /// <summary>
        /// <see cref="ICore.ReadDataFromDevice(ICoreParameterDataIdValue, ProgressCallback)"/>
        /// </summary>
        /// <param name="parameterData"><see cref="ICore.ReadDataFromDevice(ICoreParameterDataIdValue, ProgressCallback)"/></param>
        /// <param name="frameInvoked"><see cref="ICore.ReadDataFromDevice(ICoreParameterDataIdValue, ProgressCallback)"/></param>
        /// <param name="progress"><see cref="ICore.ReadDataFromDevice(ICoreParameterDataIdValue, ProgressCallback)"/></param>
        public override void ReadDataFromDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            var coreData = CoreDeviceModel.CoreData;
            var result = new CoreParameterDataIdValue(new Dictionary<string, string>());
            var progressInfo = new ProgressInfo(0);
            // The step is based on all core data properties, not on the requested ones. With 10
            // properties and 2 requested, the bar reaches only 20 and the final loop fills the
            // rest.
            var progressStep = 100 / coreData.CoreDataProperties.Count;

            foreach (var parameter in parameterData.ParameterDetails)
            {
                // First throws if a requested key has no matching core data property.
                var cdp = coreData.CoreDataProperties.First(p => p.Key == parameter.Key);
                // Parameters without protocol info are not sent, but they still advance the
                // progress.
                if (cdp.Value.ProtocolInfo != null)
                {
                    //Get the ReadFunction as byte
                    var modbusFunction = GetModbusFunction(cdp.Value, FunctionMode.Read);

                    //Create request
                    var protocolEntries = cdp.Value.ProtocolInfo.CoreProtocolEntries.ToDictionary(k => k.Name, v => v.Value);

                    // Each parameter gets its own request, identified by the property key.
                    // ResponseLength is RegisterCount * 2 + 4, e.g. 8 for two registers. A missing
                    // RegisterCount entry makes the null-conditional yield a null length.
                    var request = new CbxTransactionRequest
                    {
                        Id = cdp.Key,                      //Should be unique
                        Data = modbusFunction.CreateFrameFunc(protocolEntries, null, null).ToHexString(),
                        ResponseLength = cdp.Value.ProtocolInfo.CoreProtocolEntries.FirstOrDefault(e => e.Name == "RegisterCount")?.Value.Convert<uint>() * 2 + 4
                    };
                    Logger.Info($"Request [{request.Id}] = {request.Data}", "ReadDataFromDevice");

                    //Send request to device
                    var response = HandleCommunicationRequests(new FdtList<TransactionRequest> { request }, true, 1).OfType<CbxTransactionResponse>().FirstOrDefault();

                    // With no response, the parameter keeps its old value and nothing is added to
                    // the result.
                    if (response != null)
                    {
                        if (response.ErrorInformation != null)
                        {
                            Logger.Error($"Error reading value of {response.Id} from device. Error: {response.ErrorInformation.ErrorDescriptor}", "ReadDataFromDevice");
                            // Continue also skips the progress step below; the loop after the
                            // foreach makes up the difference.
                            continue;
                        }
                        //Get the resonse payload
                        var value = modbusFunction.GetValue(protocolEntries, response.Data.ToByteArray());
                        // Only the 0x2b function returns null, when the wanted object is absent.
                        if (value == null)
                        {
                            Logger.Error($"No matching value of {response.Id} in device response.", "ReadDataFromDevice");
                            continue;
                        }
                        // Modbus sends the most significant byte first; ConvertToType reads the least significant first.
                        if (cdp.Value.Property.PropertyType != typeof(string))
                            value = value.Reverse().ToArray();

                        // For example, bytes 01 F4 become F4 01 after reversal and read as Int16
                        // 500; with Scale 10 the stored value is 50.
                        object convertedValue;
                        if (cdp.Value.DataItem.DatatypeInfo == DataTypeInfo.NumericInt)
                        {
                            // Two bytes read as Int16, four as Int32, and any other length falls
                            // back to Double.
                            switch (value.Length)
                            {
                                case 2:
                                    convertedValue = value.ConvertToType(typeof(Int16));
                                    break;
                                case 4:
                                    convertedValue = value.ConvertToType(typeof(Int32));
                                    break;
                                default:
                                    convertedValue = value.ConvertToType(typeof(Double));
                                    break;
                            }
                            // A Scale of zero or below leaves the value unscaled, mirroring the
                            // Multiply done in WriteDataToDevice.
                            if (cdp.Value.DataItem.Scale > 0)
                            {
                                convertedValue = convertedValue.Divide(cdp.Value.DataItem.Scale);
                            }
                        }
                        else
                        {
                            //Convert to type defined on parameter
                            convertedValue = value.ConvertToType(cdp.Value.Property.PropertyType);
                        }

                        Logger.Info($"Response: [{response.Id}] = {response.Data} ({convertedValue})", "ReadDataFromDevice");

                        // The value is both stored on the property and collected in result so it
                        // can be copied back to the caller.
                        cdp.Value.SetInternalValue(convertedValue.ToString());
                        result.ParameterDetails.Add(parameter.Key, convertedValue.ToString());
                    }
                }
                progressInfo.PercentComplete += progressStep;
                progress?.Invoke(progressInfo, null);
            }

            // Values are copied into parameterData only after the foreach, so the dictionary being
            // enumerated is not modified during enumeration.
            result.ParameterDetails.ForEach(a => parameterData.ParameterDetails[a.Key] = a.Value);

            coreData.AcceptChanges();

            // PercentComplete and i rise together in steps of 1, so the bar reaches exactly 100,
            // taking 10 ms per missing percent.
            for (int i = progressInfo.PercentComplete; i < 100; i++)
            {
                progressInfo.PercentComplete += 1;
                progress?.Invoke(progressInfo, null);
                Thread.Sleep(10); //Delay for displaying the progressbar
            }
        }

        /// <summary>
        /// <see cref="ICore.WriteDataToDevice(ICoreParameterDataIdValue, ProgressCallback)"/>
        /// </summary>
        /// <param name="parameterData"><see cref="ICore.WriteDataToDevice(ICoreParameterDataIdValue, ProgressCallback)"/></param>
        /// <param name="frameInvoked"><see cref="ICore.WriteDataToDevice(ICoreParameterDataIdValue, ProgressCallback)"/></param>
        /// <param name="progress"><see cref="ICore.WriteDataToDevice(ICoreParameterDataIdValue, ProgressCallback)"/></param>
        public override void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            // Unlike reading, all frames are built first and sent as one batch, then the responses
            // are checked.
            var data = CoreDeviceModel.CoreData;

            var requests = new FdtList<TransactionRequest>();
            var progressInfo = new ProgressInfo(0);
            parameterData.ParameterDetails.ForEach(p =>
            {
                // Only writable properties with protocol info produce a request. GetModbusFunction
                // throws if a matching property lacks a supported write function, before anything
                // is sent.
                requests.AddRange(data.CoreDataProperties.Where(c => c.Key == p.Key && c.Value.ProtocolInfo != null && c.Value.DataItem.IsWritable).Select(cdp => new
                {
                    cdp,
                    modbusFunction = GetModbusFunction(cdp.Value, FunctionMode.Write)
                }).Select(a=>new
                {
                    a.cdp,
                    a.modbusFunction,
                    scaledValue = a.cdp.Value.DataItem.DatatypeInfo == DataTypeInfo.NumericInt?Convert.ToSingle(p.Value).Multiply(a.cdp.Value.DataItem.Scale > 0 ? a.cdp.Value.DataItem.Scale : 1).ToString():p.Value
                }).Select(a =>
                {
                    // Data here holds the frame bytes, whereas the read request carries them as a
                    // hex string.
                    var request = new CbxModbusTransactionRequest
                    {
                        Id = a.cdp.Key,
                        //Create the payload based on the protocolinfo
                        Data = a.modbusFunction.CreateFrameFunc(a.cdp.Value.ProtocolInfo.CoreProtocolEntries.ToDictionary(k => k.Name, v => v.Value), a.scaledValue, a.cdp.Value.Property.PropertyType)
                    };
                    return request;
                }));
            });

            // Building the frames counts as the first 10 percent, and the exchange counts as the
            // next 10.
            progressInfo.PercentComplete += 10;
            progress?.Invoke(progressInfo, null);

            requests.Cast<CbxModbusTransactionRequest>().ForEach(r =>
            {
                Logger.Info($"Write [{r.Id}] = {r.Data.ToHexString()}", "WriteDataToDevice");
            });

            // All requests go out in one call using the runtime system tag.
            var asyncResult = ParentCommunication.BeginCommunicationRequest(requests, DtmRuntimeInformation.DtmSystemTag, null, null, null);

            // Calling End right after Begin waits for the batch to finish, so the method runs
            // synchronously.
            var response = ParentCommunication.EndCommunicationRequest(asyncResult);

            progressInfo.PercentComplete += 10;
            progress?.Invoke(progressInfo, null);

            List<CbxModbusTransactionResponse> transactionResponses =
                response.OfType<CbxModbusTransactionResponse>().ToList();
            // The remaining 80 percent is split evenly across responses, e.g. 3 responses advance
            // 26 each, reaching 98 before the jump to 100.
            var progressDelta = transactionResponses.Count > 0 ? (100 - progressInfo.PercentComplete)/transactionResponses.Count : 0;
            foreach (var transactionResponse in transactionResponses)
            {
                progressInfo.PercentComplete += progressDelta;
                progress?.Invoke(progressInfo, null);

                if (transactionResponse.ErrorInformation != null)
                {
                    // The response Id is the property key set when the request was built, so it
                    // indexes the property directly.
                    var item = data.CoreDataProperties[transactionResponse.Id];
                    item.Error = "Error writing value to device.";
                    Logger.Error($"Error writing value of {transactionResponse.Id} to device. Error: {transactionResponse.ErrorInformation.ErrorDescriptor}", "WriteDataToDevice");
                }
            }

            // AcceptChanges runs once after all responses, including those that carried errors.
            data.AcceptChanges();

            progressInfo.PercentComplete = 100;
            progress?.Invoke(progressInfo, null);
            // The short pause lets the completed progress bar be seen.
            Thread.Sleep(200);
        }

        /// <returns><see cref="CommunicationDtm.ReadDeviceStatus"/></returns>
        public override DeviceStatus ReadDeviceStatus()
        {
            // Returns a fixed ready and OK status without contacting the device.
            return new DeviceStatus(StatusFlag.READY | StatusFlag.OK);
        }

        /// <summary>
        /// Reads the ReadFunction or WriteFunction entry of the property, and takes the first byte
        /// of its value as the function code. The code is then matched together with the mode, so a
        /// code listed only for reading, such as 0x03, is rejected as a write function.
        /// </summary>
        private ModbusFunction GetModbusFunction(ICoreDataProperty property, FunctionMode mode)
        {
            var function = property.ProtocolInfo.CoreProtocolEntries.FirstOrDefault(e => e.Name == (mode == FunctionMode.Read ? "ReadFunction" : "WriteFunction"));
            if (function == null)
            {
                // Thrown when the property's protocol entries have no function entry for the
                // requested mode.
                throw new ApplicationException($"{(mode == FunctionMode.Read ? "Read" : "Write")} function not specied in the protocol entries for parameter {property.DataItem.Name}. Check your configuration.");
            }
            var type = _modbusFunctions
                .FirstOrDefault(f => f.FunctionCode == function.Value.ConvertToByteArray<byte>().First()
                                     && f.Mode == mode);

            if (type == null)
            {
                // Thrown when the code is absent from _modbusFunctions or is defined there only
                // for the other mode.
                throw new ApplicationException($"Modbus function '{function}' not supported.");
            }
            return type;
        }
    }
}
