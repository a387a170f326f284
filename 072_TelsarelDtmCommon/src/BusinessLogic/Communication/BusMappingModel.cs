/*
 * Turns the Modbus mappings supplied by an IBusMappings source into parameter mappings of the
 * Modbus base model. The constructor stores the source and derives MaskWriteNotSupport from its
 * mask-write flag. SetupBusMapping walks every mapping value and adds one converted entry per
 * value to Mappings. Conversion has two steps: a non-generic dispatcher matches the runtime type
 * against six closed generic forms and casts to it, then a generic method picks holding-register
 * or input-register creation by the Modbus function.
 */
using System;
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
            // The flag is inverted: a source that supports the mask write register sets
            // MaskWriteNotSupport to false.
            MaskWriteNotSupport = !busMappings.ModbusWriteMaskRegisterIsSupported;
        }

        public override void SetupBusMapping()
        {
            // A null or empty mapping dictionary leaves Mappings unchanged and raises no error.
            if (_busMappings.ModbusMappings == null || _busMappings.ModbusMappings.Count == 0)
            {
                return;
            }

            // If a mapping has an unsupported type or function, the exception leaves the loop, and
            // the mappings added before it stay in Mappings.
            foreach (var modbusMapping in _busMappings.ModbusMappings.Values)
            {
                var mapping = CreateParameterMapping(modbusMapping);
                Mappings.Add(mapping);
            }
        }

        private static ModbusParameterMappingBase CreateParameterMapping(ModbusMapping modbusMapping)
        {
            // The comparison is exact type equality, so a class derived from, say,
            // ModbusMapping<int> does not match and ends in the exception below.
            var type = modbusMapping.GetType();

            if (type == typeof(ModbusMapping<int>))
            {
                // After the exact type check this cast cannot fail, and it selects the generic
                // overload with T = int.
                return CreateParameterMapping((ModbusMapping<int>)(object)modbusMapping);
            }

            if (type == typeof(ModbusMapping<bool>))
            {
                return CreateParameterMapping((ModbusMapping<bool>)(object)modbusMapping);
            }

            if (type == typeof(ModbusMapping<uint>))
            {
                return CreateParameterMapping((ModbusMapping<uint>)(object)modbusMapping);
            }

            if (type == typeof(ModbusMapping<byte>))
            {
                return CreateParameterMapping((ModbusMapping<byte>)(object)modbusMapping);
            }

            if (type == typeof(ModbusMapping<string>))
            {
                return CreateParameterMapping((ModbusMapping<string>)(object)modbusMapping);
            }

            if (type == typeof(ModbusMapping<ulong>))
            {
                return CreateParameterMapping((ModbusMapping<ulong>)(object)modbusMapping);
            }

            // Any other type argument, for example ModbusMapping<double>, ends here.
            throw new ArgumentOutOfRangeException("modbusMapping", "The parameter type is not implemented.");
        }

        private static ModbusParameterMappingBase CreateParameterMapping<T>(ModbusMapping<T> modbusMapping)
        {
            switch (modbusMapping.ModbusFunction)
            {
                case ModbusFunction.HoldingRegister:
                    // Holding registers are readable and writable in Modbus, so both conversion
                    // delegates are passed, and the bit position and bit count are narrowed to
                    // int.
                    return CreateHoldingRegisterParameterMapping(modbusMapping.ParameterId,
                        modbusMapping.StartAddress,
                        (int)modbusMapping.StartBitPosition,
                        (int)modbusMapping.NumberOfBits,
                        modbusMapping.ConvertToTargetType,
                        modbusMapping.ConvertFromTargetType);

                case ModbusFunction.InputRegister:
                    // Input registers are read-only in Modbus, so only the conversion to the
                    // target type is passed.
                    return CreateInputRegisterParameterMapping(modbusMapping.ParameterId,
                        modbusMapping.StartAddress,
                        (int)modbusMapping.StartBitPosition,
                        (int)modbusMapping.NumberOfBits,
                        modbusMapping.ConvertToTargetType);

                default:
                    // Any other Modbus function value throws instead of producing a mapping.
                    throw new ArgumentOutOfRangeException("modbusMapping", "The modbus function is not implemented.");
            }
        }
    }
}
