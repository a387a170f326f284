/*
 * Declares how parameter mappings become Modbus transaction requests. There is one method per read
 * kind (coils, discrete inputs, holding registers, input registers) and one each for writing coils
 * and holding registers. The write methods also take the parameter access, which is where the
 * values to write can be read from. Each method returns a sequence of requests rather than a
 * single one.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cynorix.Communication;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionCreation
{
    public interface IModbusTransactionCreator
    {
        IEnumerable<TransactionRequest> CreateReadCoilRequests(ReadOnlyCollection<ModbusParameterMappingBase> mappings);
        IEnumerable<TransactionRequest> CreateReadDiscreteInputsRequests(ReadOnlyCollection<ModbusParameterMappingBase> mappings);
        IEnumerable<TransactionRequest> CreateReadHoldingRegistersRequests(ReadOnlyCollection<ModbusParameterMappingBase> mappings);
        IEnumerable<TransactionRequest> CreateReadInputRegistersRequests(ReadOnlyCollection<ModbusParameterMappingBase> mappings);
        IEnumerable<TransactionRequest> CreateWriteCoilRequests(ReadOnlyCollection<ModbusParameterMappingBase> mappings, IParameterAccess parameterAccess);
        IEnumerable<TransactionRequest> CreateWriteHoldingRegisterRequest(ReadOnlyCollection<ModbusParameterMappingBase> mappings, IParameterAccess parameterAccess);
    }
}
