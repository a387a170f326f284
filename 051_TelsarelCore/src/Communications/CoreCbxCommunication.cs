/*
 * Reads and writes device parameters as Modbus frames sent through a parent communication channel
 * as CBX transaction requests. A table of Modbus function builders pairs each function code and
 * read/write mode with a lambda that builds the request frame from a parameter's named protocol
 * entries, and another that pulls the payload out of the reply. GetModbusFunction picks a table
 * entry from the parameter's ReadFunction or WriteFunction entry. ReadDataFromDevice then sends
 * one request per parameter and stores the converted values in CoreDeviceModel.CoreData, while
 * WriteDataToDevice sends all write frames in one batch. Both methods report progress through the
 * callback and finish with AcceptChanges on that model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt.Exceptions;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Datatypes.Cbx.Communication;
using Telsarel.Core.DataAccess;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Communications
{
    public class CoreCbxCommunication : CoreDeviceCommunication
    {
        protected static readonly Telsarel.Core.Shared.Interfaces.ICoreLogger Logger = Telsarel.Core.Shared.LogManager<Telsarel.Core.Communications.CoreCbxCommunication>.GetLogger();

        /// <summary>
        /// Lookup table searched by GetModbusFunction on both FunctionCode and Mode. Each
        /// CreateFrameFunc receives the protocol entries as d, the value to write as v and its
        /// target type as t; reads pass null for v and t. Each frame ends with a CRC computed over
        /// every byte added before it, so the CRC must stay the last field appended. A protocol
        /// entry missing from d throws KeyNotFoundException.
        /// </summary>
        private readonly List<ModbusFunction> _modbusFunctions = new List<ModbusFunction>
        {
            new ModbusFunction()
            {
                // Codes 4 and 3 are the Modbus read-input-registers and read-holding-registers
                // requests. Both frames are the address, the function byte, a two-byte start
                // register and a two-byte register count. GetValue treats byte 2 of the reply as
                // the byte count and returns that many bytes after the three-byte header. For
                // example, a reply 01 04 04 AA BB CC DD plus CRC yields AA BB CC DD.
                FunctionCode = 4, Mode = FunctionMode.Read,
                CreateFrameFunc = (d, v, t) =>
                {
                    var frame = new List<byte>();
                    frame.AddRange(d["DeviceAddress"].ConvertToByteArray<byte>());
                    frame.AddRange(d["ReadFunction"].ConvertToByteArray<byte>());
                    frame.AddRange(d["RegisterAddress"].ConvertToByteArray<ushort>());
                    frame.AddRange(d["RegisterCount"].ConvertToByteArray<ushort>());
                    frame.AddRange(frame.ComputeCrc());
                    return frame.ToArray();
                },
                GetValue = (d, b) => b.Skip(3).Take(b[2]).ToArray()
            },
            new ModbusFunction()
            {
                FunctionCode = 3, Mode = FunctionMode.Read,
                CreateFrameFunc = (d, v, t) =>
                {
                    var frame = new List<byte>();
                    frame.AddRange(d["DeviceAddress"].ConvertToByteArray<byte>());
                    frame.AddRange(d["ReadFunction"].ConvertToByteArray<byte>());
                    frame.AddRange(d["RegisterAddress"].ConvertToByteArray<ushort>());
                    frame.AddRange(d["RegisterCount"].ConvertToByteArray<ushort>());
                    frame.AddRange(frame.ComputeCrc());
                    return frame.ToArray();
                },
                GetValue = (d, b) => b.Skip(3).Take(b[2]).ToArray()
            },
            new ModbusFunction()
            {
                FunctionCode = 6, Mode = FunctionMode.Write,
                CreateFrameFunc = (d, v, t) =>
                {
                    // Write-single-register frame: v is encoded as a signed 16-bit number, so the
                    // scaled value must fit a short. GetValue returns the reply unchanged.
                    var frame = new List<byte>();
                    frame.AddRange(d["DeviceAddress"].ConvertToByteArray<byte>());
                    frame.AddRange(d["WriteFunction"].ConvertToByteArray<byte>());
                    frame.AddRange(d["RegisterAddress"].ConvertToByteArray<ushort>());
                    frame.AddRange(v.ConvertToByteArray<short>());
                    frame.AddRange(frame.ComputeCrc());
                    return frame.ToArray();
                },
                GetValue = (d, b) => b
            },
            new ModbusFunction()
            {
                FunctionCode = 16, Mode = FunctionMode.Write,
                CreateFrameFunc = (d, v, t) =>
                {
                    var frame = new List<byte>();
                    frame.AddRange(d["DeviceAddress"].ConvertToByteArray<byte>());
                    frame.AddRange(d["WriteFunction"].ConvertToByteArray<byte>());
                    frame.AddRange(d["RegisterAddress"].ConvertToByteArray<ushort>());
                    // The value is encoded by the property's own type t, and the register count is
                    // its byte length halved, so a 4-byte int gives count 2 and byte count 4.
                    var values = v.ConvertToByteArray(t).ToList();
                    frame.AddRange((values.Count / 2).ToString().ConvertToByteArray<ushort>());
                    // The byte count is cast to a single byte, so a payload longer than 255 bytes
                    // would wrap.
                    frame.Add((byte)values.Count);
                    frame.AddRange(values);
                    frame.AddRange(frame.ComputeCrc());
                    return frame.ToArray();
                },
                GetValue = (d, b) => b
            },
            new ModbusFunction()
            {
                FunctionCode = 43, Mode = FunctionMode.Read,
                CreateFrameFunc = (d, v, t) =>
                {
                    // Code 43 read-device-identification request: the address, the function byte,
                    // then single bytes for MEIType, ReadDeviceId and ObjectId taken from the
                    // protocol entries.
                    var frame = new List<byte>();
                    frame.AddRange(d["DeviceAddress"].ConvertToByteArray<byte>());
                    frame.AddRange(d["ReadFunction"].ConvertToByteArray<byte>());
                    frame.AddRange(d["MEIType"].ConvertToByteArray<byte>());
                    frame.AddRange(d["ReadDeviceId"].ConvertToByteArray<byte>());
                    frame.AddRange(d["ObjectId"].ConvertToByteArray<byte>());
                    frame.AddRange(frame.ComputeCrc());
                    return frame.ToArray();
                },
                GetValue =
                    (d, b) =>
                    {
                        // The object count is read at index 7 and the first object starts at index
                        // 8. Each object is an id byte, a length byte and that many data bytes,
                        // and the loop hops from object to object until the id equals
                        // ReturnObjectId. Example: objects (id 0, length 3) and (id 1, length 2)
                        // with ReturnObjectId 1 move i from 8 to 13, then return the two bytes at
                        // 15 and 16.
                        var i = 8;
                        var numberOfObjects = b[7];
                        for (var o = 0; o < numberOfObjects; o++)
                        {
                            var id = b[i];
                            i++;
                            var objectLength = b.Skip(i).Take(1).First();
                            i++;
                            if (id == d["ReturnObjectId"].ConvertToByteArray<byte>().First())
                            {
                                return b.Skip(i).Take(objectLength).ToArray();
                            }
                            i = i + objectLength;
                        }

                        // Null tells ReadDataFromDevice that no object matched; it logs this and
                        // skips the parameter.
                        return null;
                    }
            }
        };

        public enum ModbusRegisterTypes
        {
            InputRegister,
            HoldingRegister
        }

        /// <summary>
        /// For every requested parameter, sends one read frame, waits for the reply, and writes the
        /// converted value into the model and back into parameterData.
        /// </summary>
        public override void ReadDataFromDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            var data = CoreDeviceModel.CoreData;
            ICoreParameterData parameterDataOut = new CoreParameterDataIdValue(new Dictionary<string, string>());

            var status = new ProgressInfo(0);

            // This is integer division: with 3 properties each step is 33, and the final loop
            // covers the last 1%. Zero properties throws DivideByZeroException, and more than 100
            // properties gives a step of 0.
            var incrementFactor = 100 / data.CoreDataProperties.Count;

            foreach (var parameter in parameterData.ParameterDetails)
            {
                // First throws InvalidOperationException when a requested key has no model
                // property.
                var cdp = data.CoreDataProperties.First(p => p.Key == parameter.Key);

                // Parameters without protocol info are skipped without advancing progress.
                if (cdp.Value.ProtocolInfo == null)
                {
                    continue;
                }

                // An unsupported or unspecified read function throws ApplicationException, which
                // ends the whole read.
                var modbusFunction = GetModbusFunction(cdp.Value, FunctionMode.Read);
                
                // ResponseLength is RegisterCount × 2 + 4, so 2 registers give 8. Without a
                // RegisterCount entry, the lifted nullable arithmetic yields null.
                var transactionRequest = new CbxTransactionRequest()
                {
                    Id = cdp.Key,
                    Data = modbusFunction.CreateFrameFunc( cdp.Value.ProtocolInfo.CoreProtocolEntries.ToDictionary(k => k.Name, v => v.Value), null, null ).ToHexString(),
                    ResponseLength = (uint?) (cdp.Value.ProtocolInfo.CoreProtocolEntries.FirstOrDefault(e => e.Name == "RegisterCount")?.Value.Convert<uint>() * 2 + 4)
                };

                Logger.Info(string.Format("Request [{0}] = {1}", transactionRequest.Id, transactionRequest.Data),
                    "ReadDataFromDevice");
                var cbxCommunication = ParentCommunication;
                var asyncResult = cbxCommunication.BeginCommunicationRequest( new FdtList<TransactionRequest>(transactionRequest), DtmRuntimeInformation.DtmSystemTag);
                // Waits up to 5000 ms for the reply; a timeout throws and abandons the remaining
                // parameters.
                if (!asyncResult.AsyncWaitHandle.WaitOne(5000))
                {
                    throw new TimeoutException();
                }
                var responses = cbxCommunication.EndCommunicationRequest(asyncResult);
                
                // Only the first CbxTransactionResponse is used. If none is present, the parameter
                // is left unchanged but progress still advances.
                var response = responses.OfType<CbxTransactionResponse>().FirstOrDefault();
                if (response != null)
                {
                    // A device error skips this parameter, including its progress step.
                    if (response.ErrorInformation != null)
                    {
                        Logger.Error(
                            string.Format("Error reading value of {0} from device. Error: {1}", response.Id,
                                response.ErrorInformation.ErrorDescriptor), "ReadDataFromDevice");
                        continue;
                    }

                    var responseBytes = modbusFunction.GetValue(cdp.Value.ProtocolInfo.CoreProtocolEntries.ToDictionary(k => k.Name, v => v.Value),response.Data.ToByteArray());
                    if (responseBytes == null)
                    {
                        Logger.Error(string.Format("No matching value of {0} in device response.", response.Id), "ReadDataFromDevice");
                        continue;
                    }

                    object value;
                    if (cdp.Value.DataItem.DatatypeInfo == DataTypeInfo.DataSource)
                    {
                        // Data-source bytes are interpreted by length: 2 bytes as short, 4 as int,
                        // anything else as double. A positive Scale then divides the raw value, so
                        // raw 1234 with Scale 10 becomes 123.4. Other data types convert straight
                        // to the property's declared type.
                        switch (responseBytes.Length)
                        {
                            case 2:
                                value = responseBytes.ConvertToType(typeof(short));
                                break;
                            case 4:
                                value = responseBytes.ConvertToType(typeof(int));
                                break;
                            default:
                                value = responseBytes.ConvertToType(typeof(double));
                                break;
                        }
                        
                        if (cdp.Value.DataItem.Scale > 0.0f)
                            value = Utilities.Divide(value, cdp.Value.DataItem.Scale);
                    }
                    else
                        value = responseBytes.ConvertToType(cdp.Value.Property.PropertyType);

                    Logger.Info(string.Format("Response: [{0}] = {1} ({2})", response.Id, response.Data, value),
                        "ReadDataFromDevice");

                    // Stores the text form in the model property and records it so it can be
                    // copied back after the loop.
                    cdp.Value.SetInternalValue(value.ToString());
                    parameterDataOut.ParameterDetails.Add( parameter.Key, value.ToString() );
                }

                status.PercentComplete += incrementFactor;
                if (progress != null)
                {
                    progress.Invoke(status, null);
                }
            }

            // Results are written back only after the loop, so parameterData.ParameterDetails is
            // not changed while it is being enumerated.
            parameterDataOut.ParameterDetails.ForEach(a => { parameterData.ParameterDetails[a.Key] = a.Value; });

            // Called once, after every parameter has been processed.
            data.AcceptChanges();

            // Final loop so that we can set progress to 100%
            for (var i = status.PercentComplete; i < 100; i++)
            {
                status.PercentComplete++;
                if (progress != null)
                {
                    progress.Invoke(status, null);
                }

                // Each remaining percent is reported 10 ms apart, so with progress at 66 the tail
                // takes about 340 ms.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Builds one write frame for each requested parameter that has protocol info and is
        /// writable, sends all frames in a single batch, and marks model properties whose response
        /// reports an error.
        /// </summary>
        public override void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            var data = CoreDeviceModel.CoreData;

            var requests = new FdtList<TransactionRequest>();

            var status = new ProgressInfo(0);

            parameterData.ParameterDetails.ForEach(p =>
            {
                // Data-source values are multiplied by Scale, or by 1 when Scale is not positive,
                // before framing, so "12.5" with Scale 10 becomes 125. Convert.ToSingle throws
                // FormatException for non-numeric text. Other types pass their text unchanged for
                // CreateFrameFunc to encode by the property type, and parameters with no matching
                // property add no request.
                requests.AddRange(data.CoreDataProperties.Where(c => c.Key == p.Key && c.Value.ProtocolInfo != null && c.Value.DataItem.IsWritable)
                    .Select(cdp => new {cdp, modbusFunction = GetModbusFunction(cdp.Value, FunctionMode.Write) })
                    .Select(a => new { cdp = a.cdp, modbusFunction = a.modbusFunction, scaledValue = a.cdp.Value.DataItem.DatatypeInfo == DataTypeInfo.DataSource ? Utilities.Multiply(Convert.ToSingle(p.Value), a.cdp.Value.DataItem.Scale > 0.0f ? a.cdp.Value.DataItem.Scale : 1.0f).ToString() : p.Value} )
                    .Select(a =>
                    {
                        return new CbxModbusTransactionRequest()
                        {
                            Id = a.cdp.Key,
                            Data = a.modbusFunction.CreateFrameFunc(a.cdp.Value.ProtocolInfo.CoreProtocolEntries.ToDictionary(k => k.Name, v => v.Value), a.scaledValue, a.cdp.Value.Property.PropertyType)
                        };
                    }));
            });

            status.PercentComplete += 10;
            if (progress != null)
            {
                progress.Invoke(status, null);
            }

            // The cast succeeds because only CbxModbusTransactionRequest items are added above.
            requests.Cast<CbxModbusTransactionRequest>().ForEach(r =>
            {
                Logger.Info(string.Format("Write [{0}] = {1}", r.Id, r.Data.ToHexString()), "WriteDataToDevice");
            });
            var cbxCommunication = ParentCommunication;

            var asyncResult = cbxCommunication.BeginCommunicationRequest(requests, DtmRuntimeInformation.DtmSystemTag);

            // Unlike the read path, there is no WaitOne timeout here; EndCommunicationRequest is
            // called straight after BeginCommunicationRequest.
            var  responses = cbxCommunication.EndCommunicationRequest(asyncResult);
            status.PercentComplete += 10;
            if (progress != null)
            {
                progress.Invoke(status, null);
            }

            var cbxResponses = responses.OfType<CbxModbusTransactionResponse>().ToList();
            // The increment is zero when the reply holds no CbxModbusTransactionResponse.
            var responseIncrement = cbxResponses.Count > 0 ? (100 - status.PercentComplete)/cbxResponses.Count : 0;

            foreach (var response in cbxResponses)
            {
                // Progress stands at 20 before the responses, and the remaining 80 is split
                // evenly. For example, 3 responses step by 26 to reach 98, and the assignment
                // after the loop lifts it to 100.
                status.PercentComplete += responseIncrement;
                if (progress != null)
                {
                    progress.Invoke(status, null);
                }

                // Will return null if transaction is successful
                if (response.ErrorInformation != null)
                {
                    // The response Id is the property key set as the request Id, so this looks up
                    // the property whose write failed.
                    var prop = data.CoreDataProperties[response.Id];
                    prop.Error = "Error writing value to device.";
                    Logger.Error(
                        string.Format("Error writing value of {0} to device. Error: {1}", response.Id,
                            response.ErrorInformation.ErrorDescriptor), "WriteDataToDevice");
                }
            }

            data.AcceptChanges();

            status.PercentComplete = 100;
            if (progress != null)
            {
                progress.Invoke(status, null);
            }

            Thread.Sleep(200);
        }

        /// <summary>
        /// Each access creates a new request carrying the DTM system tag; the connect request also
        /// carries the DTM identity name.
        /// </summary>
        public override ConnectRequest ConnectRequest { get { return new CbxConnectRequest(DtmRuntimeInformation.DtmSystemTag, DtmRuntimeInformation.DtmIdentity.Name); } }
        public override DisconnectRequest DisconnectRequest { get { return new CbxDisconnectRequest(DtmRuntimeInformation.DtmSystemTag, true); } }

        /// <summary>
        /// Returns fixed status flags without contacting the device.
        /// </summary>
        public override DeviceStatus ReadDeviceStatus()
        {
            return new DeviceStatus(StatusFlag.DeviceStatusDiagOnly | StatusFlag.DeviceStatusEnabled | StatusFlag.DeviceStatusMaintenance);
        }

        /// <summary>
        /// Reads the ReadFunction or WriteFunction entry, takes the first byte of its converted
        /// value as the function code, and returns the table entry with that code and mode. For
        /// example, WriteFunction "16" selects the multiple-register writer, while code 3 requested
        /// in write mode matches nothing. A missing entry or an unmatched code throws
        /// ApplicationException.
        /// </summary>
        private ModbusFunction GetModbusFunction(ICoreDataProperty property, FunctionMode mode)
        {
            var function = property.ProtocolInfo.CoreProtocolEntries.FirstOrDefault(e => e.Name == (mode == FunctionMode.Read ? "ReadFunction" : "WriteFunction"));
            if (function == null)
                throw new ApplicationException(string.Format("{0} function not specied in the protocol entries for parameter {1}. Check your configuration.", mode == FunctionMode.Read ? "Read" : "Write", property.DataItem.Name));

            var modbusFunction = _modbusFunctions.FirstOrDefault(f => f.FunctionCode == function.Value.ConvertToByteArray<byte>().First() && f.Mode == mode);
            if (modbusFunction == null)
                throw new ApplicationException(string.Format("Modbus function '{0}' not supported.", function));

            return modbusFunction;
        }

        /// <summary>
        /// Returns the same list instance that GetModbusFunction searches, so entries that callers
        /// add or remove change which codes are supported.
        /// </summary>
        public List<ModbusFunction> ModbusFunctions
        {
            get { return _modbusFunctions; }
        }
    }
}
