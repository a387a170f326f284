/*
 * Reads and writes a device's parameters as fixed binary blocks over CBX transactions. Each
 * parameter names its block in a DataStructure protocol entry, and its data item name must match a
 * field of the matching packed struct. Reading sends one request per distinct block, drops seven
 * bytes from each reply, and marshals the rest into ConfigurationData, ProcessValueData or
 * SimulationData. It then copies the named fields, scaled, into the device model and the caller's
 * dictionary. Writing reads the configuration block, patches it and sends it back with a fresh CRC
 * plus a SimConFlag request; the simulation block is built from default values instead. Every
 * command string passes through AppendCrc, and each successful direction ends by stepping a
 * progress callback up to 100 percent.
 */
using Fdt;
using Cynorix.Communication;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Telsarel.Core.Communications;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Datatypes.Cbx.Communication;

namespace Telsarel.Act20mFrqAo.Dtm
{
    /// <summary>
    /// Holds the command tables and the three packed block layouts. State between calls lives in
    /// CoreDeviceModel.CoreData, not in this class, so the read and write overrides can be called
    /// in any order.
    /// </summary>
    public class Act20mFrqAoCommunication : CoreCbxCommunication
    {
        #region Members
        private static readonly ICoreLogger Logger = LogManager<Act20mFrqAoCommunication>.GetLogger();
        /// <summary>
        /// Maps a block name to its request builder and expected response length; the name is used
        /// both in DataStructure protocol entries and as the request Id. Read builders are invoked
        /// with null, and concatenating null adds nothing, so the frame is just the fixed prefix
        /// plus its CRC. Indexing with a block name not listed here throws KeyNotFoundException.
        /// FactoryData is listed but has no case in ReadDataFromDevice, so its reply is not
        /// applied.
        /// </summary>
        public readonly Dictionary<string, CommandInfo> ReadCommands = new Dictionary<string, CommandInfo>
        {
            {
                "ConfigurationData", new CommandInfo
                {
                    Command = data => AppendCrc("011160000000E6" + data),
                    ResponseLength = 239
                }
            },
            {
                "FactoryData", new CommandInfo
                {
                    Command = data => AppendCrc("011100F80000E6" + data),
                    ResponseLength = 239
                }
            },
            {
                "ProcessValueData", new CommandInfo
                {
                    Command = data => AppendCrc("01112001000044" + data),
                    ResponseLength = 77
                }
            },
            {
                "SimulationValueData", new CommandInfo
                {
                    Command = data => AppendCrc("01112001600015" + data),
                    ResponseLength = 28
                }
            }
        };

        /// <summary>
        /// Write builders put the hex payload after the prefix before the CRC is computed over the
        /// whole string. ConfigurationData receives a block that already ends in its own CRC.
        /// SimulationValueData receives a bare 21-byte block (42 hex characters), and SimConFlag is
        /// invoked with null, so it sends only its prefix. A block name missing here, such as
        /// ProcessValueData, has no way to be written.
        /// </summary>
        public readonly Dictionary<string, CommandInfo> WriteCommands = new Dictionary<string, CommandInfo>
        {
            {
                "ConfigurationData", new CommandInfo
                {
                    Command = data => AppendCrc("018160000000E6" + data),
                    ResponseLength = 9
                }
            },
            {
                "SimConFlag", new CommandInfo
                {
                    Command = data => AppendCrc("0181200160000101" + data),
                    ResponseLength = 9
                }
            },
            {
                "SimulationValueData", new CommandInfo
                {
                    Command = data => AppendCrc("01812001600015" + data),
                    ResponseLength = 9
                }
            }
        };
        #endregion Members

        #region Methods
        /// <summary>
        /// Reads every block that holds at least one requested, readable parameter and refreshes
        /// both the device model and parameterData from the replies. On entry, the keys of
        /// parameterData.ParameterDetails choose what to read; on exit, they carry the new values.
        /// The whole dictionary is set to null when the exchange returns no response list at all.
        /// </summary>
        public override void ReadDataFromDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            var parameter = CoreDeviceModel.CoreData;
            var containerData = new CoreParameterDataIdValue(new Dictionary<string, string>());
            var progressInfo = new ProgressInfo(0);
            // Calculates a percentage to modify progress bar (based on the number of parameters).
            int counter = 100 / parameter.CoreDataProperties.Count;

            // Deferred query, re-evaluated each time it is enumerated, here and again inside every
            // switch case below. Only keys the caller asked for, with protocol info and a readable
            // data item, qualify.
            var readableParameters = parameter.CoreDataProperties
                                              .Where(o => parameterData.ParameterDetails.Keys.Contains(o.Key))
                                              .Where(o => o.Value.ProtocolInfo != null && o.Value.DataItem.IsReadable);

            // A parameter may have several protocol entries; only those named DataStructure count.
            // Their values are block names that must be keys of ReadCommands.
            var readDataStructures = readableParameters.SelectMany(o => o.Value.ProtocolInfo.CoreProtocolEntries)
                                                       .Where(e => e.Name == "DataStructure")
                                                       .Select(e => e.Value);

            var readRequests = new FdtList<TransactionRequest>();

            // Distinct makes each block be requested once, however many parameters share it. With
            // no qualifying parameters, the request list stays empty.
            readRequests.AddRange(readDataStructures.Distinct().Select(c =>
            {
                var result = new CbxTransactionRequest();
                // The request Id carries the block name so the reply can be routed by the switch
                // below.
                result.Id = c;
                result.Data = ReadCommands[c].Command.Invoke(null);
                result.ResponseLength = ReadCommands[c].ResponseLength;

                return result;
            }));

            readRequests.Cast<CbxTransactionRequest>().ForEach(r =>
            {
                Logger.Info("Request [" + r.Id + "] = " + r.Data, "ReadDataFromDevice");
            });

            // All block requests go out in a single call. A null result stands for a failed
            // exchange and is handled in the else branch.
            var responses = HandleCommunicationRequests(readRequests, true, 2);

            if (responses != null)
            {
                foreach (var readResponse in responses.Cast<CbxTransactionResponse>())
                {
                    // A block with an error is only logged. The other blocks are still applied,
                    // and AcceptChanges still runs afterwards.
                    if (readResponse.ErrorInformation != null)
                    {
                        Logger.Error($"Error reading value of {readResponse.Id} from device. Error: {readResponse.ErrorInformation.ErrorDescriptor}", "ReadDataFromDevice");
                    }
                    else
                    {
                        Logger.Info("Response: [" + readResponse.Id + "] = " + readResponse.Data, "ReadDataFromDevice");
                        // Depending on the response a "data structure" object is built.               
                        switch (readResponse.Id)
                        {
                            case "ConfigurationData":  
                                // The first seven bytes of the reply are dropped, and the rest is
                                // mapped onto the struct in field order. The packed
                                // ConfigurationData layout is 230 bytes, so together with the
                                // skipped bytes it covers 237 of the 239 in ResponseLength.
                                var configData = readResponse.Data.ToByteArray().Skip(7).ToArray().ByteArrayToStruct<ConfigurationData>();
                                foreach (var param in readableParameters.Where(c => c.Value.ProtocolInfo.CoreProtocolEntries.Any(e => e.Name == "DataStructure" && e.Value == "ConfigurationData")))
                                {
                                    // Fields are looked up by data item name. Every data item
                                    // mapped to this block must be named exactly like a public
                                    // struct field; otherwise GetField returns null and the next
                                    // line throws.
                                    var property = typeof(ConfigurationData).GetField(param.Value.DataItem.Name);
                                    var paramValue = property.GetValue(configData);

                                    // Only a char[] field takes the trimming branch. di_tagText is
                                    // declared as string, so it skips this branch and keeps the
                                    // string produced by marshalling.
                                    if (property.FieldType.Name == "Char[]" && param.Value.DataItem.DatatypeInfo == DataTypeInfo.STRING)
                                    {
                                        paramValue = new string((char[])paramValue).TrimEnd('\0');
                                    }
                                    else if (param.Value.DataItem.DatatypeInfo == DataTypeInfo.INT && param.Value.DataItem.Scale > 0)
                                    {
                                        // Scaled integers are divided by Scale here and multiplied
                                        // by the same Scale in SetField. The model therefore holds
                                        // the divided value, while the device holds the raw
                                        // integer.
                                        paramValue = Utilities.Divide(paramValue, param.Value.DataItem.Scale);
                                    }

                                    // The model and the returned dictionary both get the same
                                    // string form of the value.
                                    param.Value.SetInternalValue(paramValue.ToString());
                                    containerData.ParameterDetails.Add(param.Key, paramValue.ToString());
                                }
                                break;

                            case "ProcessValueData":
                               // Same mapping for the 68-byte packed process value block; the same
                               // seven leading bytes are skipped.
                               var readValuesData = readResponse.Data.ToByteArray().Skip(7).ToArray().ByteArrayToStruct<ProcessValueData>();
                                foreach (var param in readableParameters.Where(c => c.Value.ProtocolInfo.CoreProtocolEntries.Any(e => e.Name == "DataStructure" && e.Value == "ProcessValueData")))
                                {
                                    var property = typeof(ProcessValueData).GetField(param.Value.DataItem.Name);
                                    var paramValue = property.GetValue(readValuesData);

                                    if (property.FieldType.Name == "Char[]" && param.Value.DataItem.DatatypeInfo == DataTypeInfo.STRING)
                                    {
                                        paramValue = new string((char[])paramValue).TrimEnd('\0');
                                    }
                                    else if (param.Value.DataItem.DatatypeInfo == DataTypeInfo.INT && param.Value.DataItem.Scale > 0)
                                    {
                                        paramValue = Utilities.Divide(paramValue, param.Value.DataItem.Scale);
                                    }

                                    param.Value.SetInternalValue(paramValue.ToString());
                                    containerData.ParameterDetails.Add(param.Key, paramValue.ToString());
                                }
                                break;

                            case "SimulationValueData":
                                // SimulationData is 21 bytes packed; 7 skipped bytes plus 21
                                // equals this block's ResponseLength of 28.
                                var readSimulationData = readResponse.Data.ToByteArray().Skip(7).ToArray().ByteArrayToStruct<SimulationData>();
                                foreach (var param in readableParameters.Where(c => c.Value.ProtocolInfo.CoreProtocolEntries.Any(e => e.Name == "DataStructure" && e.Value == "SimulationValueData")))
                                {
                                    var property = typeof(SimulationData).GetField(param.Value.DataItem.Name);
                                    var paramValue = property.GetValue(readSimulationData);

                                    if (property.FieldType.Name == "Char[]" && param.Value.DataItem.DatatypeInfo == DataTypeInfo.STRING)
                                    {
                                        paramValue = new string((char[])paramValue).TrimEnd('\0');
                                    }
                                    else if (param.Value.DataItem.DatatypeInfo == DataTypeInfo.INT && param.Value.DataItem.Scale > 0)
                                    {
                                        paramValue = Utilities.Divide(paramValue, param.Value.DataItem.Scale);
                                    }

                                    param.Value.SetInternalValue(paramValue.ToString());
                                    containerData.ParameterDetails.Add(param.Key, paramValue.ToString());
                                }
                                break;

                            // FactoryData and any other Id end here, so their data reaches neither
                            // the model nor parameterData.
                            default:
                                break;
                        }
                    }
                }

                // Keys that were read overwrite the caller's entries. Requested keys whose block
                // failed, or that were not readable, keep whatever the caller passed in.
                containerData.ParameterDetails.ForEach(a => parameterData.ParameterDetails[a.Key] = a.Value);
                // The Dtm property data items are changed to what it's currently in the physical device.
                parameter.AcceptChanges();
            }
            else
            {
                // A missing response list is reported to the caller by nulling the whole
                // dictionary rather than by an exception.
                parameterData.ParameterDetails = null;
            }

            // With PercentComplete starting at 0, this runs 100 steps of 10 ms and blocks the
            // calling thread for about a second after the exchange. Progress is reported only
            // here, never while requests are in flight.
            for (int step = progressInfo.PercentComplete; step < 100; step++)
            {
                progressInfo.PercentComplete++;
                if (progress != null)
                {
                    progress(progressInfo, null);
                }
                Thread.Sleep(10);
            }// Sets progress bar to 100%.
        }

        /// <summary>
        /// Writes every block that holds at least one writable parameter present in parameterData,
        /// in the order the blocks first appear among those parameters. A failed configuration
        /// write logs an error, nulls ParameterDetails and returns, so no later block is attempted.
        /// </summary>
        public override void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            var parameter = CoreDeviceModel.CoreData;
            var progressInfo = new ProgressInfo(0);

            // Despite its name, this query keeps writable parameters. Unlike the read query, it is
            // evaluated once into a list.
            var writableParameters = parameter.CoreDataProperties
                                    .Where(o => parameterData.ParameterDetails.Keys.Contains(o.Key))
                                    .Where(o => o.Value.ProtocolInfo != null && o.Value.DataItem.IsWritable)
                                    .ToList();

            // The values are block names. Distinct below keeps first-seen order, which decides
            // which block is written first.
            var writeDataStructures = writableParameters.SelectMany(o => o.Value.ProtocolInfo.CoreProtocolEntries)
                                        .Where(e => e.Name == "DataStructure")
                                        .Select(e => e.Value);

            foreach (var c in writeDataStructures.Distinct())
            {
                switch (c)
                {
                    case "ConfigurationData":
                        // Reading first keeps the reserved bytes, and every field the caller did
                        // not supply, at the values the device currently holds.
                        var readRequest = new CbxTransactionRequest();
                        readRequest.Id = "ConfigurationData";
                        readRequest.Data = ReadCommands["ConfigurationData"].Command.Invoke(null);
                        readRequest.ResponseLength = ReadCommands["ConfigurationData"].ResponseLength;
                        var readRequests = new FdtList<TransactionRequest>();
                        readRequests.Add(readRequest);
                        var response = HandleCommunicationRequests(readRequests, true, 2);

                        if (response != null)
                        {
                            // Only the first reply is checked. It must be error-free and carry the
                            // ConfigurationData Id, or the write is abandoned.
                            var readResponse = response.Cast<CbxTransactionResponse>().First();

                            if (readResponse.ErrorInformation == null && readResponse.Id == "ConfigurationData")
                            {
                                // Held as object so that FieldInfo.SetValue changes this one boxed
                                // copy and every SetField call accumulates in it. With a typed
                                // struct variable, each call would box a fresh copy and the edits
                                // would be lost.
                                object configDataStruct = readResponse.Data.ToByteArray().Skip(7).ToArray().ByteArrayToStruct<ConfigurationData>();
                                // The writable filter above only admits keys present in
                                // ParameterDetails, so every lookup here finds a value.
                                writableParameters.Where(cdp => cdp.Value.ProtocolInfo.CoreProtocolEntries.Any(e => e.Name == "DataStructure" && e.Value == "ConfigurationData")).ToList()
                                    .ForEach(cdp => SetField(configDataStruct, cdp.Value, parameterData.ParameterDetails[cdp.Key]));
                                // Unboxing copies the patched struct back out so it can be
                                // serialized.
                                byte[] devData = ((ConfigurationData)configDataStruct).StructToByteArray();
                                // Drops the last two bytes, the Crc field at offset 228, turning
                                // the 230-byte block into 228 bytes. AppendCrc then puts a CRC
                                // computed over the patched bytes in its place; resending the old
                                // CRC would not match the changed fields.
                                Array.Resize(ref devData, devData.Length - 2);
                                string newValueData = AppendCrc(devData.ToHexString());

                                var writeRequests = new FdtList<TransactionRequest>();
                                // The payload now ends in its own CRC, and the write builder wraps
                                // it with a second CRC over prefix plus payload.
                                writeRequests.Add(new CbxTransactionRequest
                                {
                                    Id = "ConfigurationData",
                                    Data = WriteCommands["ConfigurationData"].Command.Invoke(newValueData),
                                    ResponseLength = WriteCommands["ConfigurationData"].ResponseLength
                                });
                                // SimConFlag goes out in the same batch, right after the
                                // configuration write. Both replies must be error-free for the
                                // write to count as done.
                                writeRequests.Add(new CbxTransactionRequest
                                {
                                    Id = "SimConFlag",
                                    Data = WriteCommands["SimConFlag"].Command.Invoke(null),
                                    ResponseLength = WriteCommands["SimConFlag"].ResponseLength
                                });

                                var writeResponses = HandleCommunicationRequests(writeRequests, true, 2);

                                if (writeResponses != null)
                                {
                                    // Only when every reply in the batch is error-free does the
                                    // model accept its pending values.
                                    if (writeResponses.All(writeResponse => writeResponse.ErrorInformation == null))
                                    {
                                        // The Dtm property data items are changed to what it's currently in the physical device.
                                        parameter.AcceptChanges();
                                        // This moves PercentComplete to 100. Because progressInfo
                                        // is shared across blocks, any later block's progress loop
                                        // starts at 100 and reports nothing.
                                        for (int step = progressInfo.PercentComplete; step < 100; step++)
                                        {
                                            progressInfo.PercentComplete++;
                                            if (progress != null)
                                            {
                                                progress(progressInfo, null);
                                            }
                                            Thread.Sleep(10);
                                        }
                                        // Sets progress bar to 100%.
                                        continue;
                                    }
                                }
                            }
                        }
                        // Reached when the read fails, the read reply is wrong or has an error, or
                        // the write batch returns null or any reply has an error.
                        Logger.Error($"Error writing to device.", "WriteDataToDevice");
                        parameterData.ParameterDetails = null;
                        // With the values gone, no further block can be written.
                        return;

                    case "SimulationValueData":
                        // Only simulation parameters the caller supplied are set; every other
                        // SimulationData field keeps its default of zero.
                        var configDataToDevice = writableParameters.Where(cdp => cdp.Value.ProtocolInfo.CoreProtocolEntries.Any(e => e.Name == "DataStructure" && e.Value == "SimulationValueData")).ToList();
                        // A fresh struct instead of a device read, so the whole simulation block
                        // is replaced. It is boxed as object for the same reason as the
                        // configuration block.
                        object configData = new SimulationData();
                        configDataToDevice.ForEach(cdp => SetField(configData, cdp.Value, parameterData.ParameterDetails[cdp.Key]));

                        // Unlike the configuration block, no CRC field is stripped or added inside
                        // the payload. The 21 bytes go out as they are, and only the command CRC
                        // follows.
                        string newConfigData = ((SimulationData)configData).StructToByteArray().ToHexString();

                        var writeRequest = new FdtList<TransactionRequest>();
                        writeRequest.Add(new CbxTransactionRequest
                        {
                            Id = "SimulationValueData",
                            Data = WriteCommands["SimulationValueData"].Command.Invoke(newConfigData),
                            ResponseLength = WriteCommands["SimulationValueData"].ResponseLength
                        });

                        // Unlike the configuration case, a null or failed reply here is neither
                        // logged nor reported through ParameterDetails; the loop simply moves to
                        // the next block.
                        var simulationResponses = HandleCommunicationRequests(writeRequest, true, 2);

                        if (simulationResponses != null)
                        {
                            if (simulationResponses.All(writeResponse => writeResponse.ErrorInformation == null))
                            {
                                // The Dtm property data items are changed to what it's currently in the physical device.
                                parameter.AcceptChanges();
                                // Runs its 100 steps only if no earlier block already took the
                                // shared counter to 100.
                                for (int step = progressInfo.PercentComplete; step < 100; step++)
                                {
                                    progressInfo.PercentComplete++;
                                    if (progress != null)
                                    {
                                        progress(progressInfo, null);
                                    }
                                    Thread.Sleep(10);
                                }
                                // Sets progress bar to 100%.
                            }
                        }
                        break;

                    // ProcessValueData, FactoryData and any unknown name have no write handling
                    // and are skipped.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the struct field named like the parameter's data item (on the boxed struct) to the value to write.
        /// </summary>
        private static void SetField(object block, ICoreDataProperty property, string value)
        {
            // GetField returns null when no public field carries the data item's name, so mapped
            // names must match the struct exactly.
            var field = block.GetType().GetField(property.DataItem.Name);
            // di_tagText is the only string field in these structs. It is stored unconverted and
            // unscaled, and its length on the device is bounded by its six-byte ByValTStr slot.
            if (field.FieldType == typeof(string))
            {
                field.SetValue(block, value);
                return;
            }
            // Parsing uses the current culture, so the decimal separator must match the user's
            // locale; under a comma culture "1,5" parses as one and a half. Text that is not a
            // number throws FormatException.
            object typed = Convert.ToDouble(value, CultureInfo.CurrentCulture);
            // Scaled integers are multiplied back by Scale, reversing the division applied when
            // reading.
            if (property.DataItem.DatatypeInfo == DataTypeInfo.INT && property.DataItem.Scale > 0)
            {
                typed = Utilities.Multiply(typed, property.DataItem.Scale);
            }
            // When the value arriving here is a double, ChangeType rounds it to the nearest whole
            // number for integral fields, with ties to even: 2.5 becomes byte 2 and 3.5 becomes
            // byte 4. A value outside the field's range, such as 300 for a byte, throws
            // OverflowException.
            field.SetValue(block, Convert.ChangeType(typed, field.FieldType, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Computes the CRC over the bytes the hex string encodes, reverses the CRC's byte order
        /// and appends it as hex, so the input string comes back unchanged with the CRC digits
        /// after it. If ComputeCrc returned the bytes 12 34, the suffix would be 3412. It is static
        /// because the command table initializers call it, and instance members are not accessible
        /// from field initializers.
        /// </summary>
        public static string AppendCrc(string command)
        {
            var stringBuilder = new StringBuilder(command);
            stringBuilder.Append(Utilities.ComputeCrc(command.ToByteArray()).Reverse().ToArray().ToHexString());
            return stringBuilder.ToString();
        }

        #endregion Methods

        #region Structs
        /// <summary>
        /// Sequential with Pack = 1, so fields sit back to back in declaration order with no
        /// padding, giving 230 bytes. Inserting, removing or resizing a field shifts every later
        /// offset and breaks both reading and writing. Field names double as data item names for
        /// the reflection lookups.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct ConfigurationData
        {
            [MarshalAs(UnmanagedType.U2)]
            public ushort di_device_number;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_device_version;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_device_variant;
            [MarshalAs(UnmanagedType.U4)]
            public uint di_device_serialNumber;
            [MarshalAs(UnmanagedType.U2)]
            public ushort Password;
            [MarshalAs(UnmanagedType.U2)]
            public ushort BackdoorPassword;
            /// <summary>
            /// Reserved byte runs only hold their place. On write they come back from the preceding
            /// device read, so their contents are sent back unchanged.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reserved_01;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_input_type;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_impedance;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_sensor_supply;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_trigger_currLo;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_trigger_currHi;
            [MarshalAs(UnmanagedType.I2)]
            public short di_trigger_voltLo;
            [MarshalAs(UnmanagedType.I2)]
            public short di_trigger_voltHi;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] Reserved_02;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_input_unit;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_enable_inputFilter;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_input_function;
            [MarshalAs(UnmanagedType.I4)]
            public int di_input_rangelo;
            [MarshalAs(UnmanagedType.I4)]
            public int di_input_rangeHi;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_enableLowLimit;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_enableHighLimit;
            [MarshalAs(UnmanagedType.I4)]
            public int di_lowLimit;
            [MarshalAs(UnmanagedType.I4)]
            public int di_highLimit;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_sqrtLowCutOff;
            [MarshalAs(UnmanagedType.U2)]
            public ushort di_sqrtPtLo;
            [MarshalAs(UnmanagedType.U2)]
            public ushort di_sqrtPtHi;
            [MarshalAs(UnmanagedType.U2)]
            public ushort di_sqrtCutOffPt;
            [MarshalAs(UnmanagedType.U2)]
            public ushort di_pulses_perRevolution;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Reserved_03;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_display_unit;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_decimal_point;
            [MarshalAs(UnmanagedType.I2)]
            public short di_display_lo;
            [MarshalAs(UnmanagedType.I2)]
            public short di_display_high;
            [MarshalAs(UnmanagedType.I2)]
            public short di_display_responseTime;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_outputType;
            [MarshalAs(UnmanagedType.I2)]
            public short di_outResponseTime;
            [MarshalAs(UnmanagedType.U2)]
            public ushort di_outPowerOnDelay;
            [MarshalAs(UnmanagedType.U1)]
            public byte OutputCurrentMode;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_outputVoltageRange;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_outputCurrentRange;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_sensorErrorAction;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_aoutErrLow;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_aoutErrHigh;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] Reserved_04;
            [MarshalAs(UnmanagedType.U1)]
            public byte FOutFreqUnit;
            [MarshalAs(UnmanagedType.U1)]
            public byte FOutPulseType;
            [MarshalAs(UnmanagedType.U1)]
            public byte FOutContactType;
            [MarshalAs(UnmanagedType.U1)]
            public byte FOutIndicateError;
            [MarshalAs(UnmanagedType.U4)]
            public uint FOutLo;
            [MarshalAs(UnmanagedType.U4)]
            public uint FOutHi;
            [MarshalAs(UnmanagedType.U4)]
            public uint FOutCutOff;
            [MarshalAs(UnmanagedType.U2)]
            public ushort FOutPulseTime;
            [MarshalAs(UnmanagedType.U4)]
            public uint FOutSensorError;
            [MarshalAs(UnmanagedType.U4)]
            public uint FOutLimLoError;
            [MarshalAs(UnmanagedType.U4)]
            public uint FOutLimHiError;
            [MarshalAs(UnmanagedType.U1)]
            public byte FOutHighLvlVolt;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] Reserved_05;
            [MarshalAs(UnmanagedType.U1)]
            public byte RelayUnit;
            [MarshalAs(UnmanagedType.U1)]
            public byte RelayFastSetEnable;
            [MarshalAs(UnmanagedType.U1)]
            public byte RelayFunc1;
            [MarshalAs(UnmanagedType.U1)]
            public byte RelayCont1;
            [MarshalAs(UnmanagedType.U1)]
            public byte ActDirection1;
            [MarshalAs(UnmanagedType.U1)]
            public byte EnableLatch1;
            [MarshalAs(UnmanagedType.I2)]
            public short SetPointLo1;
            [MarshalAs(UnmanagedType.I2)]
            public short SetPointHi1;
            [MarshalAs(UnmanagedType.U2)]
            public ushort Hysteresis1;
            [MarshalAs(UnmanagedType.U2)]
            public ushort OnDelay1;
            [MarshalAs(UnmanagedType.U2)]
            public ushort OffDelay1;
            [MarshalAs(UnmanagedType.U1)]
            public byte ErrorAction1;
            [MarshalAs(UnmanagedType.U1)]
            public byte ErrorActionLo1;
            [MarshalAs(UnmanagedType.U1)]
            public byte ErrorActionHi1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public byte[] Reserved_06;
            [MarshalAs(UnmanagedType.U1)]
            public byte RelayFunc2;
            [MarshalAs(UnmanagedType.U1)]
            public byte RelayCont2;
            [MarshalAs(UnmanagedType.U1)]
            public byte ActDirection2;
            [MarshalAs(UnmanagedType.U1)]
            public byte EnableLatch2;
            [MarshalAs(UnmanagedType.I2)]
            public short SetPointLo2;
            [MarshalAs(UnmanagedType.I2)]
            public short SetPointHi2;
            [MarshalAs(UnmanagedType.U2)]
            public ushort Hysteresis2;
            [MarshalAs(UnmanagedType.U2)]
            public ushort OnDelay2;
            [MarshalAs(UnmanagedType.U2)]
            public ushort OffDelay2;
            [MarshalAs(UnmanagedType.U1)]
            public byte ErrorAction2;
            [MarshalAs(UnmanagedType.U1)]
            public byte ErrorActionLo2;
            [MarshalAs(UnmanagedType.U1)]
            public byte ErrorActionHi2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
            public byte[] Reserved_07;
            [MarshalAs(UnmanagedType.R4)]
            public float di_calibRangeMin;
            [MarshalAs(UnmanagedType.R4)]
            public float di_calibRangeMax;
            [MarshalAs(UnmanagedType.R4)]
            public float di_calibPointMin;
            [MarshalAs(UnmanagedType.R4)]
            public float di_calibPointMax;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_useCalib;
            [MarshalAs(UnmanagedType.U1)]
            public byte Reserved_08;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_contrast;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_backlight;
            /// <summary>
            /// Declared as string rather than char[], so reading passes it through as the
            /// marshalled string and SetField stores the new text directly.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
            public string di_tagText;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_lineFunction;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_enablePassword;
            [MarshalAs(UnmanagedType.U1)]
            public byte di_language;
            [MarshalAs(UnmanagedType.U1)]
            public byte Reserved_09;
            /// <summary>
            /// The final two bytes, at offset 228. On write, the serialized block is cut before
            /// this field and a newly computed CRC is appended instead.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public ushort Crc;
        }

        /// <summary>
        /// 68 bytes packed. It is only read; WriteCommands has no entry for this block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct ProcessValueData
        {
            [MarshalAs(UnmanagedType.R4)]
            public float di_realInput;
            [MarshalAs(UnmanagedType.R4)]
            public float di_inputValue;
            [MarshalAs(UnmanagedType.R4)]
            public float di_relativeInputValue;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Reserved_01;
            [MarshalAs(UnmanagedType.R4)]
            public float di_analogOutputValue;
            [MarshalAs(UnmanagedType.R4)]
            public float FrequencyOutputValue;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Reserved_02;
            /// <summary>
            /// Two bytes at offset 52, so di_displayValue starts at offset 54 with no alignment
            /// padding, as Pack = 1 allows.
            /// </summary>
            [MarshalAs(UnmanagedType.I2)]
            public short di_displayValueInt;
            [MarshalAs(UnmanagedType.R4)]
            public float di_displayValue;
            [MarshalAs(UnmanagedType.U1)]
            public byte RelayState;
            [MarshalAs(UnmanagedType.U1)]
            public byte LEDStatus;
            [MarshalAs(UnmanagedType.U2)]
            public ushort di_diagnosis_measurementStatus;
            [MarshalAs(UnmanagedType.U2)]
            public ushort di_diagnosis_systemErrorStatus;
            /// <summary>
            /// Occupies the last four bytes of the block, at offset 64.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public int SerialNumber;
        }

        /// <summary>
        /// 21 bytes packed and without a Crc field. Its field order is exactly the payload order
        /// sent after the SimulationValueData write prefix.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct SimulationData
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte di_simulation_simConfiguration;
            [MarshalAs(UnmanagedType.R4)]
            public float di_simulation_inputValue;
            [MarshalAs(UnmanagedType.R4)]
            public float FrequencyOutputValue;
            [MarshalAs(UnmanagedType.R4)]
            public float di_simulation_analogOutputValue;
            [MarshalAs(UnmanagedType.U1)]
            public byte Relay1Sim;
            [MarshalAs(UnmanagedType.U1)]
            public byte Relay2Sim;
            [MarshalAs(UnmanagedType.I2)]
            public short Relay1Setpoint;
            [MarshalAs(UnmanagedType.I2)]
            public short Relay2Setpoint;
            /// <summary>
            /// The last two bytes of the block, at offset 19.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public ushort di_simulation_timeOut;
        }
        #endregion Structs
    }
}
