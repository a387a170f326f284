/*
 * Maps the response to a mask-write register request, which touches exactly one holding register
 * at its reference address. The base class does the rest.
 */
namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.WriteResponseMapping
{
    using System;
    using System.Globalization;
    using Cynorix.Communication;
    using Cynorix.Communication.Modbus;

    internal class MaskWriteRegisterResponseMapper : WriteRegisterResponseMapper<ModbusMaskWriteRegisterResponse>
    {
        public MaskWriteRegisterResponseMapper(
            ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        protected override ModbusAddressRange GetAddressRange(Cynorix.Communication.TransactionRequest request)
        {
            // The base passes whatever request matched the response Id, so the type is checked
            // here. Any other request type throws ArgumentException.
            ModbusMaskWriteRegisterRequest maskWriteRegisterRequest = request as ModbusMaskWriteRegisterRequest;
            if (maskWriteRegisterRequest == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Invalid request type, the request type should be ModbusMaskWriteRegisterRequest."),
                    "request");
            }

            ushort startAddress = maskWriteRegisterRequest.ReferenceAddress;
            // A mask write modifies a single register, so the range is that one address. For
            // example, reference address 40 gives 40..40.
            ushort endAddress = startAddress;

            return new ModbusAddressRange(startAddress, endAddress);
        }
    }
}
