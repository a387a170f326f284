/*
 * Provides Modbus TCP communication for a coupler device, with firmware-dependent register byte
 * handling. CheckDeviceType reads the timeout, data format and firmware version, installs one of
 * two override sets for function codes 16, 3 and 4, and then checks protocol-info parameters
 * against their expected values. The _devFormat field holds the device-reported format;
 * CheckDeviceType and WriteDataToDevice refresh it, and it is exposed through DeviceDataFormat.
 * HandleCommunicationRequests sends a throwaway read, then sends each request on its own with
 * retries, and returns null unless every request got a response.
 */
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telsarel.Core;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;

namespace Telsarel.ModbusCouplerGtw.Dtm
{
    /// <summary>
    /// Define Modbus coupler communication methods for device communication
    /// </summary>
    internal class ModbusCouplerCommunication : Core.Communications.CoreModbusTcpCommunication
    {
        private static readonly ICoreLogger Logger = LogManager<ModbusCouplerCommunication>.GetLogger();

        /// <summary>
        /// Device-reported data format, capped at Word. It holds the enum default until
        /// CheckDeviceType or WriteDataToDevice first reads DataFormat from the device.
        /// </summary>
        private DataFormat _devFormat;
        /// <summary>
        /// Base-class requests see the current _devFormat, so any read made right after _devFormat
        /// changes already uses the new value.
        /// </summary>
        public override DataFormat DeviceDataFormat => _devFormat;

        /// <summary>
        /// Runs on a thread-pool task and returns TypeMatched only when every protocol-info
        /// parameter equals its expected check value. Any exception on the way, including a failed
        /// parse or a missing property, is logged and turned into Incompatible.
        /// </summary>
        protected override System.Threading.Tasks.Task<Cynorix.Dtm.DeviceTypeCheckResult> CheckDeviceType()
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    // Reads the timeout from the instance data source rather than from the device.
                    // The value is used as seconds, because the waits multiply it by 1000.
                    // Convert.ToUInt16 throws on non-numeric or out-of-range text, and that ends
                    // as Incompatible.
                    var coreDataIdValue = new Core.DataAccess.CoreParameterDataIdValue(new Dictionary<string, string>() { { "DtmCommunicationTimeOut", null } });
                    var deviceResp = CoreDeviceModel.InstanceDataSource.ReadData(coreDataIdValue);
                    CommunicationRequestTimeOut = Convert.ToUInt16(deviceResp.Result["DtmCommunicationTimeOut"]);

                    // ReadDataFromDevice gives no value back; the result is picked up on the next
                    // line from CoreDataProperties. First throws if no DataFormat property exists.
                    ReadDataFromDevice(new Core.DataAccess.CoreParameterDataIdValue(new Dictionary<string, string>() { { "DataFormat", "1" } }), false, null);
                    this._devFormat = CoreDeviceModel.CoreData.CoreDataProperties.First(p => p.Key == "DataFormat").Value.Value.ToEnum<DataFormat>();
                    // Formats above Word are capped to Word. DataFormat is then read again while
                    // DeviceDataFormat already reports Word. _devFormat is not updated from that
                    // second read.
                    if (this._devFormat > DataFormat.Word)
                    {
                        this._devFormat = DataFormat.Word;
                        ReadDataFromDevice(new Core.DataAccess.CoreParameterDataIdValue(new Dictionary<string, string>() { { "DataFormat", "1" } }), false, null);
                    }
                    // The firmware version decides which function-code overrides are installed, so
                    // it must be read before any register value is decoded with them.
                    ReadDataFromDevice(new Core.DataAccess.CoreParameterDataIdValue(new Dictionary<string, string>() { { "FirmwareVersion", "1" } }), false, null);
                    var firmWareVersion = CoreDeviceModel.CoreData.CoreDataProperties.First(p => p.Key == "FirmwareVersion").Value.Value;
                    // The comparison is numeric per part: "V2.12" gives 0 and "2.12.1" gives 1, so
                    // both take the newer set; "2.9" gives -1 (9 < 12) and takes the older set.
                    if (CompareVersionStrings(firmWareVersion, "2.12") >= 0)
                    {
                        CustomCouplerModbusCommunicationFunctionForFirmwareVersion2Dot12Above();
                    }
                    else
                    {
                        CustomCouplerModbusCommunicationFunctionForFirmwareVersion2Dot12Below();
                    }
                    // The protocol-info parameters are read only after the overrides are in place,
                    // so their values are decoded the same way later reads will be.
                    var deviceInfo = CoreDeviceModel.CoreData.GetParameterDataIdAndValues(Core.Shared.Filter.ProtocolInfoTC);
                    ReadDataFromDevice(deviceInfo, false, null);
                    // An empty parameter set skips the loop and yields TypeMatched. A null
                    // DeviceTypeCheckValue throws and yields Incompatible. The comparison is
                    // case-sensitive.
                    foreach (KeyValuePair<string, string> param in deviceInfo.ParameterDetails)
                    {
                        if (!CoreDeviceModel.CoreData.CoreDataProperties.First(p => p.Key == param.Key).Value.DataItem.DeviceTypeCheckValue.Equals(CoreDeviceModel.CoreData.CoreDataProperties.First(p => p.Key == param.Key).Value.Value, StringComparison.CurrentCulture))
                        {
                            //Unexpected type value returned from device.
                            return Cynorix.Dtm.DeviceTypeCheckResult.Incompatible;
                        }
                    }
                    return Cynorix.Dtm.DeviceTypeCheckResult.TypeMatched;
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged, not the stack trace.
                    Logger.Warning("Unsupported Device. Error message: " + ex.Message, "CheckDeviceType");
                    return Cynorix.Dtm.DeviceTypeCheckResult.Incompatible;
                }
            });
        }

        /// <summary>
        /// Wraps the exchange in a DTM operation named "HandleComRequest". The result is either one
        /// response per request, in request order, or null if any request failed on every attempt.
        /// </summary>
        public override Fdt.FdtList<TransactionResponse> HandleCommunicationRequests(Fdt.FdtList<TransactionRequest> transactionRequests, bool sequentialRequests = true, byte maxRetryCount = 1)
        {
            // The caller's maxRetryCount is always replaced by the device's retry setting. A
            // setting of 0 means no request is ever sent, and the call returns null unless the
            // request list is empty.
            maxRetryCount = (byte)this.CoreDeviceModel.CoreDeviceCommunication.CommunicationRetryCount;
            return Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation<Fdt.FdtList<TransactionResponse>>.End(
                CoreDeviceModel.DtmComponent.DtmOperation.Execute(
                    (context, token) =>
                    {
                        // The throwaway read asks for one input register at the NumOfModules
                        // address, using whichever function-4 override is installed and the
                        // current _devFormat. Its response is discarded, and its failures are only
                        // logged, so they never stop the real requests.
                        try
                        {
                            /*
                             * Dummy call to allocate resources - in the start of Framework application.
                             */
                            var modbusRequest = CoreModbusCommunicationFunctions
                                .GetFunction(4)
                                .CreateModbusRequest(
                                     ModbusCouplerGtwConstant.ModbusCouplerRegisterMapping[ModbusCouplerGtwConstant.CouplerModuleDataTypes.NumOfModules].Item1,
                                     1,
                                     null,
                                     _devFormat,
                                     null);
                            var methodCall = CoreDeviceModel.DtmComponent.ParentCommunicationChannel.Communication.BeginCommunicationRequest(new Fdt.FdtList<TransactionRequest>() { modbusRequest }, this.CommunicationReference, null, null, null);

                            // The wait is the timeout in milliseconds: a timeout of 5 gives 5000
                            // ms. An unsignalled wait throws TimeoutException, which the catch
                            // below logs.
                            if (!methodCall.AsyncWaitHandle.WaitOne(this.CommunicationRequestTimeOut * 1000))
                                throw new TimeoutException();
                            CoreDeviceModel.DtmComponent.ParentCommunicationChannel.Communication.EndCommunicationRequest(methodCall).FirstOrDefault();
                        }
                        catch (System.Exception ex)
                        {
                            Logger.Error("Dummy call exception", ex.Message);

                        }
                        // Responses are added in the order the requests are processed, which keeps
                        // them aligned with transactionRequests.
                        var transactionResponses = new Fdt.FdtList<TransactionResponse>();
                        foreach (TransactionRequest transactionRequest in transactionRequests)
                        {
                            // Each request gets up to maxRetryCount attempts. The first attempt
                            // that returns a response without error information stores it and
                            // breaks out; failed attempts fall through to the catch and the loop
                            // moves on.
                            for (byte retryCount = 0; retryCount < maxRetryCount; retryCount++)
                            {
                                try
                                {
                                    // Each request is sent in its own one-element list and awaited
                                    // before the next one, so requests never overlap on the
                                    // channel.
                                    var methodCall = this.CoreDeviceModel.DtmComponent.ParentCommunicationChannel.Communication.BeginCommunicationRequest(new Fdt.FdtList<TransactionRequest>() { transactionRequest }, this.CommunicationReference, null, null, null);

                                    if (!methodCall.AsyncWaitHandle.WaitOne(this.CommunicationRequestTimeOut * 1000))
                                        throw new TimeoutException();
                                    var transactionResponse = CoreDeviceModel.DtmComponent.ParentCommunicationChannel.Communication.EndCommunicationRequest(methodCall).FirstOrDefault();

                                    // A null response or one with error information is turned into
                                    // an exception, so both count as a failed attempt and trigger
                                    // another try.
                                    if (transactionResponse != null)
                                    {
                                        if (transactionResponse.ErrorInformation == null)
                                        {
                                            transactionResponses.Add(transactionResponse);
                                            break;
                                        }
                                        throw new Exception($"Error reading value of {transactionResponse.Id} from device.Error: {transactionResponse.ErrorInformation}");
                                    }
                                    else
                                        throw new Exception("transactionResponse is null");
                                }
                                catch (Exception ex)
                                {
                                    // The logged retry count starts at 0, so with three attempts
                                    // the log shows 0, 1 and 2.
                                    Logger.Error($"Retry count: {retryCount}", ex.Message);
                                }
                            }
                        }
                        // The result is all or nothing. For example, three requests where one
                        // fails every attempt leave two responses, 2 != 3, so null is returned and
                        // the two good responses are dropped.
                        if (transactionResponses.Count != transactionRequests.Count)
                            return null;
                        return transactionResponses;
                    },
                    null,
                    null,
                    default(Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType),
                    default(Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperationThreadType),
                    "HandleComRequest",
                    "HandleCommunicationRequests"));
        }

        /// <summary>
        /// Refreshes _devFormat before the base write, so the written values are encoded with the
        /// format the device reports now. It refreshes again afterwards if the write may have
        /// changed DataFormat.
        /// </summary>
        public override void WriteDataToDevice(Core.DataAccess.Interfaces.ICoreParameterDataIdValue parameterData, bool frameInvoked, Fdt.ProgressCallback progress)
        {
            // The same read-and-cap sequence as in CheckDeviceType: a format above Word becomes
            // Word and DataFormat is read again under it.
            ReadDataFromDevice(new Core.DataAccess.CoreParameterDataIdValue(new Dictionary<string, string>() { { "DataFormat", "1" } }), false, null);
            this._devFormat = CoreDeviceModel.CoreData.CoreDataProperties.First(p => p.Key == "DataFormat").Value.Value.ToEnum<DataFormat>();
            if (this._devFormat > DataFormat.Word)
            {
                this._devFormat = DataFormat.Word;
                ReadDataFromDevice(new Core.DataAccess.CoreParameterDataIdValue(new Dictionary<string, string>() { { "DataFormat", "1" } }), false, null);
            }
            base.WriteDataToDevice(parameterData, frameInvoked, progress);
            // A null ParameterDetails also triggers the refresh, as does a write that includes
            // DataFormat. Either way, later requests use the format the device now holds.
            if (parameterData.ParameterDetails == null || parameterData.ParameterDetails.ContainsKey("DataFormat"))
            {
                ReadDataFromDevice(new Core.DataAccess.CoreParameterDataIdValue(new Dictionary<string, string>() { { "DataFormat", "1" } }), false, null);
                this._devFormat = CoreDeviceModel.CoreData.CoreDataProperties.First(p => p.Key == "DataFormat").Value.Value.ToEnum<DataFormat>();
                if (this._devFormat > DataFormat.Word)
                {
                    this._devFormat = DataFormat.Word;
                    ReadDataFromDevice(new Core.DataAccess.CoreParameterDataIdValue(new Dictionary<string, string>() { { "DataFormat", "1" } }), false, null);
                }
            }
        }


        /// <summary>
        /// Override function codes with the functionality for firmware versions below 2.12
        /// </summary>
        /// 
        public void CustomCouplerModbusCommunicationFunctionForFirmwareVersion2Dot12Below()
        {
            // Installs the override set for firmware below 2.12, replacing function codes 16, 3
            // and 4. Here byte[] and string values share one packing rule: Word ordering when the
            // format is Byte, Byte ordering otherwise.
            CoreModbusCommunicationFunctions.OverrideFunction(
                16,
                new Core.ModbusCommunicationFunction
                {
                    FunctionCode = 16,
                    Mode = Core.Communications.FunctionMode.Write,
                    CreateModbusRequest = (a, c, v, e, t) =>
                    {
                        // Only the start address is set here; the register count comes from the
                        // length of the packed value.
                        var transactionRequest = new ModbusWriteMultipleRegistersRequest()
                        {
                            OutputAddress = (ushort)a
                        };
                        // The value is first turned into bytes using its type t and format e, then
                        // packed into 16-bit registers with the ordering chosen below.
                        byte[] valueBytes = v.ConvertTypeToByteArray(t, e).ToArray();
                        // Unlike the newer set, a string with Word format falls through to Byte
                        // packing here, and a string with Byte format uses Word packing.
                        if (t == typeof(Byte[]) || t == typeof(string))
                        {
                            if (e == DataFormat.Byte)
                            {
                                transactionRequest.RegisterValues = (ushort[])valueBytes.ConvertToType(typeof(ushort[]), DataFormat.Word);
                                return transactionRequest;
                            }
                        }
                        // Numeric types, and byte[] or string in any format other than Byte, are
                        // packed with Byte ordering.
                        transactionRequest.RegisterValues = (ushort[])valueBytes.ConvertToType(typeof(ushort[]), DataFormat.Byte);
                        return transactionRequest;
                    },
                    GetModbusResponseValue = (v, e, t) =>
                    {
                        // Writes return no value to decode, so the response decoder yields null.
                        return null;
                    }
                });

            CoreModbusCommunicationFunctions.OverrideFunction(
                3,
                new Core.ModbusCommunicationFunction
                {
                    FunctionCode = 3,
                    Mode = Core.Communications.FunctionMode.Read,
                    CreateModbusRequest = (a, c, v, e, t) =>
                    {
                        // Read holding registers only needs the start address and the register
                        // count; the value and type arguments are ignored.
                        return new ModbusReadHoldingRegistersRequest()
                        {
                            StartAddress = (ushort)a,
                            Quantity = (ushort)c
                        };
                    },
                    GetModbusResponseValue = (v, e, t) =>
                    {
                        // A response of any other type yields null instead of throwing.
                        if (v is ModbusReadHoldingRegistersResponse transactionResponse)
                        {
                            byte[] registerValueBytes = null;
                            // This mirrors the write rule, so a value written and then read back
                            // under the same format and type unpacks with the same ordering.
                            if (t == typeof(Byte[]) || t == typeof(string))
                            {
                                if (e == DataFormat.Byte)
                                {
                                    registerValueBytes = transactionResponse.RegisterValues.ConvertTypeToByteArray(typeof(ushort[]), DataFormat.Word).ToArray();
                                }
                                else { registerValueBytes = transactionResponse.RegisterValues.ConvertTypeToByteArray(typeof(ushort[]), DataFormat.Byte).ToArray(); }
                            }
                            else
                            {
                                registerValueBytes = transactionResponse.RegisterValues.ConvertTypeToByteArray(typeof(ushort[]), DataFormat.Byte).ToArray();
                            }
                            // The unpacked bytes are converted back to the requested type t with
                            // format e.
                            return registerValueBytes.ConvertToType(t, e);
                        }
                        return null;
                    }
                });

            // The input-register read uses the same unpacking rules as the holding-register read
            // above; only the request and response types differ.
            CoreModbusCommunicationFunctions.OverrideFunction(
                4,
                new Core.ModbusCommunicationFunction
                {
                    FunctionCode = 4,
                    Mode = Core.Communications.FunctionMode.Read,
                    CreateModbusRequest = (a, c, v, e, t) =>
                    {
                        return new ModbusReadInputRegistersRequest()
                        {
                            StartAddress = (ushort)a,
                            Quantity = (ushort)c
                        };
                    },
                    GetModbusResponseValue = (v, e, t) =>
                    {
                        // Only a read-input-registers response is decoded; anything else yields
                        // null.
                        if (v is ModbusReadInputRegistersResponse transactionResponse)
                        {
                            byte[] registerValueBytes = null;
                            if (t == typeof(Byte[]) || t == typeof(string))
                            {
                                if (e == DataFormat.Byte)
                                {
                                    registerValueBytes = transactionResponse.RegisterValues.ConvertTypeToByteArray(typeof(ushort[]), DataFormat.Word).ToArray();
                                }
                                else { registerValueBytes = transactionResponse.RegisterValues.ConvertTypeToByteArray(typeof(ushort[]), DataFormat.Byte).ToArray(); }
                            }
                            else
                            {
                                registerValueBytes = transactionResponse.RegisterValues.ConvertTypeToByteArray(typeof(ushort[]), DataFormat.Byte).ToArray();
                            }
                            return registerValueBytes.ConvertToType(t, e);
                        }
                        return null;
                    }
                });
        }

        /// <summary>
        /// Override function codes with corrected functionality for firmware version 2.12 onwards
        /// </summary>
        /// 
        public void CustomCouplerModbusCommunicationFunctionForFirmwareVersion2Dot12Above()
        {
            // Installs the override set for firmware 2.12 onwards. Word ordering is used only for
            // byte[] with Byte format and for string with Word format; every other combination
            // uses Byte ordering.
            CoreModbusCommunicationFunctions.OverrideFunction(
                16,
                new Core.ModbusCommunicationFunction
                {
                    FunctionCode = 16,
                    Mode = Core.Communications.FunctionMode.Write,
                    CreateModbusRequest = (a, c, v, e, t) =>
                    {
                        var transactionRequest = new ModbusWriteMultipleRegistersRequest()
                        {
                            OutputAddress = (ushort)a
                        };
                        byte[] valueBytes = v.ConvertTypeToByteArray(t, e).ToArray();
                        // For example, string with Word format packs with Word here but with Byte
                        // in the older set, while byte[] with Byte format packs with Word in both
                        // sets.
                        if (t == typeof(Byte[]) && e == DataFormat.Byte)
                        {
                            transactionRequest.RegisterValues = (ushort[])valueBytes.ConvertToType(typeof(ushort[]), DataFormat.Word);
                        }
                        else if (t == typeof(string) && e == DataFormat.Word)
                        {
                            transactionRequest.RegisterValues = (ushort[])valueBytes.ConvertToType(typeof(ushort[]), DataFormat.Word);
                        }
                        else
                        {
                            // This covers numeric types, byte[] with Word format and string with
                            // Byte format.
                            transactionRequest.RegisterValues = (ushort[])valueBytes.ConvertToType(typeof(ushort[]), DataFormat.Byte);

                        }
                        return transactionRequest;
                    },
                    GetModbusResponseValue = (v, e, t) =>
                    {
                        // Write responses carry no value for the caller.
                        return null;
                    }
                });

            CoreModbusCommunicationFunctions.OverrideFunction(
                3,
                new Core.ModbusCommunicationFunction
                {
                    FunctionCode = 3,
                    Mode = Core.Communications.FunctionMode.Read,
                    CreateModbusRequest = (a, c, v, e, t) =>
                    {
                        return new ModbusReadHoldingRegistersRequest()
                        {
                            StartAddress = (ushort)a,
                            Quantity = (ushort)c
                        };
                    },
                    GetModbusResponseValue = (v, e, t) =>
                    {
                        // A response of any other type yields null.
                        if (v is ModbusReadHoldingRegistersResponse transactionResponse)
                        {
                            byte[] registerValueBytes = null;
                            // The unpacking must use the same type and format pairs as the
                            // function-16 write above, so that values written and read back keep
                            // their byte order.
                            if (t == typeof(Byte[]) && e == DataFormat.Byte)
                            {
                                registerValueBytes = transactionResponse.RegisterValues.ConvertTypeToByteArray(typeof(ushort[]), DataFormat.Word).ToArray();
                            }
                            else if (t == typeof(string) && e == DataFormat.Word)
                            {
                                registerValueBytes = transactionResponse.RegisterValues.ConvertTypeToByteArray(typeof(ushort[]), DataFormat.Word).ToArray();
                            }
                            else
                            {
                                registerValueBytes = transactionResponse.RegisterValues.ConvertTypeToByteArray(typeof(ushort[]), DataFormat.Byte).ToArray();
                            }
                            return registerValueBytes.ConvertToType(t, e);
                        }
                        return null;
                    }
                });
            // Read input registers, with the same request shape and decoding rules as function 3
            // in this set.
            CoreModbusCommunicationFunctions.OverrideFunction(
                4,
                new Core.ModbusCommunicationFunction
                {
                    FunctionCode = 4,
                    Mode = Core.Communications.FunctionMode.Read,
                    CreateModbusRequest = (a, c, v, e, t) =>
                    {
                        return new ModbusReadInputRegistersRequest()
                        {
                            StartAddress = (ushort)a,
                            Quantity = (ushort)c
                        };
                    },
                    GetModbusResponseValue = (v, e, t) =>
                    {
                        // Only a read-input-registers response is decoded; anything else yields
                        // null.
                        if (v is ModbusReadInputRegistersResponse transactionResponse)
                        {
                            byte[] registerValueBytes = null;
                            // The same rules as the holding-register read, so values from both
                            // register kinds are unpacked the same way.
                            if (t == typeof(Byte[]) && e == DataFormat.Byte)
                            {
                                registerValueBytes = transactionResponse.RegisterValues.ConvertTypeToByteArray(typeof(ushort[]), DataFormat.Word).ToArray();
                            }
                            else if (t == typeof(string) && e == DataFormat.Word)
                            {
                                registerValueBytes = transactionResponse.RegisterValues.ConvertTypeToByteArray(typeof(ushort[]), DataFormat.Word).ToArray();
                            }
                            else
                            {
                                registerValueBytes = transactionResponse.RegisterValues.ConvertTypeToByteArray(typeof(ushort[]), DataFormat.Byte).ToArray();
                            }
                            return registerValueBytes.ConvertToType(t, e);
                        }
                        return null;
                    }
                });
        }

        /// <summary>
        ///  Version 2 represents a larger version, and version 12 represents a minor version.
        ///  If the first number (major version) is greater, it is considered newer.
        //   If the first number is the same, it compares the second number(minor version)
        //   Equal (0), Newer(1), Older(-1)
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        private int CompareVersionStrings(string v1, string v2)
        {
            // Returns -1, 0 or 1. Missing parts count as 0, so "2.12" equals "2.12.0". An empty or
            // non-numeric part, as in "2..1", "2.12a" or a string with no digits, makes int.Parse
            // throw; CheckDeviceType turns that into Incompatible.
            string[] parts1 = StripPrefix(v1).Split('.');
            string[] parts2 = StripPrefix(v2).Split('.');
            int maxLength = Math.Max(parts1.Length, parts2.Length);

            // The first part that differs decides the result, so "3.0" is newer than "2.99"
            // because 3 > 2.
            for (int i = 0; i < maxLength; i++)
            {
                int part1 = i < parts1.Length ? int.Parse(parts1[i]) : 0;
                int part2 = i < parts2.Length ? int.Parse(parts2[i]) : 0;

                if (part1 < part2)
                {
                    return -1;
                }
                if (part1 > part2)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Skips only leading non-digit characters: "V2.12" and "FW 2.12" both become "2.12". A
        /// string with no digits becomes empty, and trailing text such as in "2.12 beta" is kept. A
        /// null argument throws.
        /// </summary>
        private string StripPrefix(string version)
        {
            int firstDigitIndex = 0;
            while (firstDigitIndex < version.Length && !char.IsDigit(version[firstDigitIndex]))
            {
                firstDigitIndex++;
            }
            // will return "2.12" 
            return version.Substring(firstDigitIndex);
        }
    }
}
