/*
 * Handles multiple-coil write responses, whose affected span is one address per coil value sent,
 * starting at the request's output address.
 */
namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.WriteResponseMapping
{
    using System;
    using System.Globalization;
    using Cynorix.Communication;
    using Cynorix.Communication.Modbus;

    internal class WriteMultipleCoilsResponseMapper : WriteCoilResponseMapper<ModbusWriteMultipleCoilsResponse>
    {
        public WriteMultipleCoilsResponseMapper(
            ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        protected override ModbusAddressRange GetAddressRange(Cynorix.Communication.TransactionRequest request)
        {
            ModbusWriteMultipleCoilsRequest writeMultipleCoilsRequest = request as ModbusWriteMultipleCoilsRequest;
            if (writeMultipleCoilsRequest == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Invalid request type, the request type should be ModbusReadCoilRequest."),
                    "request");
            }

            ushort startAddress = writeMultipleCoilsRequest.OutputAddress;
            // The sum is taken as int before narrowing. For example, output address 10 with 5 coil
            // values gives 14, so the range is 10..14. A span running past 65535 wraps in the
            // cast, and the range constructor then throws.
            int endAddressTemp = startAddress + writeMultipleCoilsRequest.MultipleCoilValues.Count - 1;
            ushort endAddress = (ushort)endAddressTemp;

            return new ModbusAddressRange(startAddress, endAddress);
        }
    }
}
