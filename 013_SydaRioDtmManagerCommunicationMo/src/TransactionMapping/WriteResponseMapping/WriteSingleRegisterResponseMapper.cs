/*
 * Handles single-register write responses, which affect exactly one holding register at the
 * request's output address.
 */
namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.WriteResponseMapping
{
    using System;
    using System.Globalization;
    using Cynorix.Communication;
    using Cynorix.Communication.Modbus;
    using SydaRio.DtmManager.Communication.Modbus;

    internal class WriteSingleRegisterResponseMapper :
        WriteRegisterResponseMapper<ModbusWriteSingleRegisterResponse>
    {
        public WriteSingleRegisterResponseMapper(
            ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        protected override ModbusAddressRange GetAddressRange(Cynorix.Communication.TransactionRequest request)
        {
            ModbusWriteSingleRegisterRequest writeSingleRegisterRequest =
                request as ModbusWriteSingleRegisterRequest;
            // The request that matched the response Id must be a single-register write request;
            // any other type throws ArgumentException.
            if (writeSingleRegisterRequest == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Invalid request type, the request type should be ModbusReadCoilRequest."),
                    "request");
            }

            ushort startAddress = writeSingleRegisterRequest.OutputAddress;
            // Start and end are equal, so only holding register mappings at exactly this address
            // are selected. For example, output address 300 gives the range 300..300.
            ushort endAddress = startAddress;

            return new ModbusAddressRange(startAddress, endAddress);
        }
    }
}
