/*
 * Handles multiple-register write responses, whose affected span is one holding register per value
 * in the request's RegisterValues array.
 */
namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.WriteResponseMapping
{
    using System;
    using System.Globalization;
    using Cynorix.Communication;
    using Cynorix.Communication.Modbus;
    using SydaRio.DtmManager.Communication.Modbus;

    internal class WriteMultipleRegistersResponseMapper :
        WriteRegisterResponseMapper<ModbusWriteMultipleRegistersResponse>
    {
        public WriteMultipleRegistersResponseMapper(
            ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        protected override ModbusAddressRange GetAddressRange(Cynorix.Communication.TransactionRequest request)
        {
            ModbusWriteMultipleRegistersRequest writeMultipleRegistersRequest =
                request as ModbusWriteMultipleRegistersRequest;
            // A request of any other type than a multiple-register write throws ArgumentException,
            // so a wrongly paired Id stops the mapping.
            if (writeMultipleRegistersRequest == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Invalid request type, the request type should be ModbusReadCoilRequest."),
                    "request");
            }

            ushort startAddress = writeMultipleRegistersRequest.OutputAddress;
            // Computed as int before the ushort cast. For example, output address 200 with 4
            // values gives 203, so the range is 200..203. An end past 65535 wraps and makes the
            // range constructor throw.
            int endAddressTemp = startAddress + writeMultipleRegistersRequest.RegisterValues.Length - 1;
            ushort endAddress = (ushort)endAddressTemp;

            return new ModbusAddressRange(startAddress, endAddress);
        }
    }
}
