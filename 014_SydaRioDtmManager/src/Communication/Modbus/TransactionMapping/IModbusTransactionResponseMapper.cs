/*
 * Contract for applying one transaction response to the parameters whose mappings it covers; the
 * implementations here pass a response they do not handle to an optional next mapper, forming a
 * chain.
 */
using System.Collections.Generic;
using Cynorix.Communication;
using JetBrains.Annotations;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping
{
    /// <summary>
    /// Map one transaction to multiple parameters.
    /// </summary>
    public interface IModbusTransactionResponseMapper
    {
        void MapToParameters([NotNull] TransactionResponse response, [NotNull] IEnumerable<TransactionRequest> requests, [NotNull] IEnumerable<ModbusParameterMappingBase> parameterMappings, [NotNull] IParameterAccess parameterAccess);
    }
}
