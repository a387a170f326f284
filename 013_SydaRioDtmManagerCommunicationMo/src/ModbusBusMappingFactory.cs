/*
 * Builds the two Modbus helpers for one bus mapping job: a transaction creator fed by the job's
 * mapping configuration, and a linked series of response mappers. Every mapper gets the same job
 * plus the mapper built just before it. The caller receives the last one built, so all the others
 * are reached only through that one.
 */
using SydaRio.DtmManager.Communication.Modbus.TransactionCreation;
using SydaRio.DtmManager.Communication.Modbus.TransactionMapping;
using SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ReadResponseMapping;
using SydaRio.DtmManager.Communication.Modbus.TransactionMapping.WriteResponseMapping;

namespace SydaRio.DtmManager.Communication.Modbus
{
    /// <summary>
    /// ModbusBusMappingFactory
    /// </summary>
    static class ModbusBusMappingFactory
    {
        /// <summary>
        /// Creates the modbus transaction creator.
        /// </summary>
        /// <returns><see cref="IModbusTransactionCreator"/> instance.</returns>
        public static IModbusTransactionCreator CreateModbusTransactionCreator(ModbusBusMappingJob busMappingJob)
        {
            // Only the job's BusMappingConfig is passed on; the rest of the job is not used here.
            return new ModbusTransactionCreator(busMappingJob.BusMappingConfig);
        }

        /// <summary>
        /// Creates the modbus transaction mapper.
        /// </summary>
        /// <returns><see cref="IModbusTransactionResponseMapper"/> instance.</returns>
        public static IModbusTransactionResponseMapper CreateModbusTransactionMapper(ModbusBusMappingJob busMappingJob)
        {
            // Built first with a null successor, so it ends the series. Every later constructor
            // needs an already built instance, which fixes this bottom-up order.
            var exceptionResponseMapper = new ModbusExceptionResponseMapper(busMappingJob, null);
            var writeMultipleCoilsResponseMapper = new WriteMultipleCoilsResponseMapper(busMappingJob, exceptionResponseMapper);
            var writeSingleCoilResponseMapper = new WriteSingleCoilResponseMapper(busMappingJob, writeMultipleCoilsResponseMapper);
            var maskWriteRegisterResponseMapper = new MaskWriteRegisterResponseMapper(busMappingJob, writeSingleCoilResponseMapper);
            var writeMultipleRegistersResponseMapper = new WriteMultipleRegistersResponseMapper(busMappingJob, maskWriteRegisterResponseMapper);
            var writeSingleRegisterResponseMapper = new WriteSingleRegisterResponseMapper(busMappingJob, writeMultipleRegistersResponseMapper);

            // Linked on top of the write mappers, so the read mappers come before the write
            // mappers in the series.
            var readCoilResponseMapper = new ReadCoilResponseMapper(busMappingJob, writeSingleRegisterResponseMapper);
            var readDiscreteInputsResponseMapper = new ReadDiscreteInputsResponseMapper(busMappingJob, readCoilResponseMapper);
            var readHoldingRegisterResponseMapper = new ReadHoldingRegisterResponseMapper(busMappingJob, readDiscreteInputsResponseMapper);
            var readInputRegisterResponseMapper = new ReadInputRegisterResponseMapper(busMappingJob, readHoldingRegisterResponseMapper);

            // Returning any other variable would leave the mappers built after it unreachable.
            return readInputRegisterResponseMapper;
        }
    }
}
