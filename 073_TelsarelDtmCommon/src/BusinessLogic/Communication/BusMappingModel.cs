/*
 * Turns the Modbus mappings supplied through IBusMappings into parameter mapping objects and adds
 * them to the inherited Mappings collection. SetupBusMapping walks the mapping values and hands
 * each to the non-generic CreateParameterMapping. That method finds the closed generic type from
 * the runtime type and calls the generic overload, which builds a holding-register or an
 * input-register mapping depending on the Modbus function. An unsupported value type or function
 * throws ArgumentOutOfRangeException, which stops setup partway and leaves the mappings created
 * before it in Mappings.
 */
using System;
using Cynorix.Datatypes;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Communication.Modbus;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public class BusMappingModel : ModbusBusMappingModel
    {
        private readonly IBusMappings _busMappings;

        public BusMappingModel(IBusMappings busMappings)
        {
            _busMappings = busMappings;
        }

        public override void SetupBusMapping()
        {
            // A null or empty mapping collection leaves Mappings untouched rather than failing.
            if (_busMappings.ModbusMappings != null && _busMappings.ModbusMappings.Count > 0)
            {
                foreach (ModbusMapping mapping in _busMappings.ModbusMappings.Values)
                {
                    ModbusParameterMappingBase parameterMapping = CreateParameterMapping(mapping);
                    Mappings.Add(parameterMapping);
                }
            }
        }


        private static ModbusParameterMappingBase CreateParameterMapping(ModbusMapping modbusMapping)
        {
            // The comparison is on the exact runtime type, so only the seven closed types listed
            // below are accepted; a ModbusMapping of any other T, or a subclass of one of them,
            // reaches the exception.
            Type parameterType = modbusMapping.GetType();

            // Each branch casts to the matching closed type so that overload resolution picks the
            // generic CreateParameterMapping with the right T.
            if (parameterType == typeof (ModbusMapping<int>))
            {
                return CreateParameterMapping((ModbusMapping<int>) modbusMapping);
            }
            else if (parameterType == typeof (ModbusMapping<bool>))
            {
                return CreateParameterMapping((ModbusMapping<bool>) modbusMapping);
            }
            else if (parameterType == typeof (ModbusMapping<uint>))
            {
                return CreateParameterMapping((ModbusMapping<uint>) modbusMapping);
            }
            else if (parameterType == typeof (ModbusMapping<byte>))
            {
                return CreateParameterMapping((ModbusMapping<byte>) modbusMapping);
            }
            else if (parameterType == typeof (ModbusMapping<string>))
            {
                return CreateParameterMapping((ModbusMapping<string>) modbusMapping);
            }
            else if (parameterType == typeof (ModbusMapping<ulong>))
            {
                return CreateParameterMapping((ModbusMapping<ulong>) modbusMapping);
            }
            else if (parameterType == typeof (ModbusMapping<float>))
            {
                return CreateParameterMapping((ModbusMapping<float>) modbusMapping);
            }
            else
                throw new ArgumentOutOfRangeException("modbusMapping", "The parameter type is not implemented.");
        }

        private static ModbusParameterMappingBase CreateParameterMapping<T>(ModbusMapping<T> modbusMapping)
        {
            switch (modbusMapping.ModbusFunction)
            {
                // Holding registers are read/write in Modbus, so this mapping gets both conversion
                // delegates.
                case ModbusFunction.HoldingRegister:
                    return CreateHoldingRegisterParameterMapping(modbusMapping.ParameterId,
                        modbusMapping.StartAddress, (int) modbusMapping.StartBitPosition,
                        (int) modbusMapping.NumberOfBits, modbusMapping.ConvertToTargetType,
                        modbusMapping.ConvertFromTargetType);
                // Input registers are read-only in Modbus, so only the delegate converting to the
                // target type is passed.
                case ModbusFunction.InputRegister:
                    return CreateInputRegisterParameterMapping(modbusMapping.ParameterId,
                        modbusMapping.StartAddress, (int) modbusMapping.StartBitPosition,
                        (int) modbusMapping.NumberOfBits, modbusMapping.ConvertToTargetType);
                default:
                    throw new ArgumentOutOfRangeException("modbusMapping", "The modbus function is not implemented.");
            }
        }
    }
}
