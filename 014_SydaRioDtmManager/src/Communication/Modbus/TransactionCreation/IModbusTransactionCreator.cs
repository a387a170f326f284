/*
 * Defines how parameter mappings are grouped into Modbus transaction requests, with one method per
 * data area and direction: coils, discrete inputs, holding registers and input registers for
 * reading, and coils and holding registers for writing. Each method returns a sequence of requests
 * rather than one, so a set of mappings may be split over several transactions. All results and
 * arguments are annotated as non-null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cynorix.Communication;
using JetBrains.Annotations;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionCreation
{
    /// <summary>
    /// Creates multiple modbus transactions based on the parameter mappings so that
    /// multiple parameters can be mapped to the same modbus transaction.
    /// </summary>
    public interface IModbusTransactionCreator
    {
        [NotNull]
        IEnumerable<TransactionRequest> CreateReadCoilRequests([NotNull] ReadOnlyCollection<ModbusParameterMappingBase> mappings);

        [NotNull]
        IEnumerable<TransactionRequest> CreateReadDiscreteInputsRequests([NotNull] ReadOnlyCollection<ModbusParameterMappingBase> mappings);

        [NotNull]
        IEnumerable<TransactionRequest> CreateReadHoldingRegistersRequests([NotNull] ReadOnlyCollection<ModbusParameterMappingBase> mappings);

        [NotNull]
        IEnumerable<TransactionRequest> CreateReadInputRegistersRequests([NotNull] ReadOnlyCollection<ModbusParameterMappingBase> mappings);

        /// <summary>
        /// Only the two write variants also receive the parameter access; the read variants take
        /// the mappings alone.
        /// </summary>
        [NotNull]
        IEnumerable<TransactionRequest> CreateWriteCoilRequests([NotNull] ReadOnlyCollection<ModbusParameterMappingBase> mappings, [NotNull] IParameterAccess parameterAccess);

        [NotNull]
        IEnumerable<TransactionRequest> CreateWriteHoldingRegisterRequest([NotNull] ReadOnlyCollection<ModbusParameterMappingBase> mappings, [NotNull] IParameterAccess parameterAccess);
    }
}
