/*
 * Handles single-coil write responses, which affect exactly one coil at the request's output
 * address.
 */
namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.WriteResponseMapping
{
    using System;
    using System.Globalization;
    using Cynorix.Communication;
    using Cynorix.Communication.Modbus;

    internal class WriteSingleCoilResponseMapper : WriteCoilResponseMapper<ModbusWriteSingleCoilResponse>
    {
        public WriteSingleCoilResponseMapper(
            ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        protected override ModbusAddressRange GetAddressRange(Cynorix.Communication.TransactionRequest request)
        {
            ModbusWriteSingleCoilRequest writeSingleCoilRequest = request as ModbusWriteSingleCoilRequest;
            // Any request that is not a single-coil write request throws ArgumentException before
            // a range is built.
            if (writeSingleCoilRequest == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Invalid request type, the request type should be ModbusReadCoilRequest."),
                    "request");
            }

            ushort startAddress = writeSingleCoilRequest.OutputAddress;
            // A single-coil write covers one address. For example, output address 7 gives the
            // range 7..7, so at most the coil mappings at address 7 are marked.
            ushort endAddress = startAddress;

            return new ModbusAddressRange(startAddress, endAddress);
        }
    }
}
