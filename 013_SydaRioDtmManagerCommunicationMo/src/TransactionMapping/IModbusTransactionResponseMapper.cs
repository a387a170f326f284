/*
 * Contract for writing a received transaction response into parameters, given the requests that
 * were sent, the parameter mappings, and the parameter access used to store values or errors.
 */
using System.Collections.Generic;
using Cynorix.Communication;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping
{
    public interface IModbusTransactionResponseMapper
    {
        void MapToParameters(TransactionResponse response, IEnumerable<TransactionRequest> requests, IEnumerable<ModbusParameterMappingBase> parameterMappings, IParameterAccess parameterAccess);
    }
}
