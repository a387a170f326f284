/*
 * Turns the Modbus mappings of an IBusMappings source into parameter mappings on the inherited
 * ModbusBusMappingModel. The constructor stores the source and derives MaskWriteNotSupport from
 * its mask-write flag. SetupBusMapping walks every mapping and picks a typed overload by the
 * mapping's exact runtime generic type. That overload then builds a holding-register or
 * input-register mapping according to ModbusFunction. An unsupported value type or function throws
 * ArgumentOutOfRangeException.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Modbus
{
	using System;

	using SydaRio.DtmManager.Communication.Modbus;
	using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
	using Telsarel.Dtm.Common.BusinessLogic.Communication;

	public class ModbusBusMappingModel : SydaRio.DtmManager.Communication.Modbus.ModbusBusMappingModel
	{
		private readonly Communication.IBusMappings _busMappings;

		public ModbusBusMappingModel(Communication.IBusMappings busMappings)
		{
			_busMappings = busMappings;
			// The flag is inverted, so a source that reports mask-write support gives
			// MaskWriteNotSupport false. A null busMappings fails here with
			// NullReferenceException.
			MaskWriteNotSupport = !busMappings.ModbusWriteMaskRegisterIsSupported;
		}

		public override void SetupBusMapping()
		{
			// A null or empty ModbusMappings adds nothing. Entries are appended to Mappings in the
			// order Values yields them, and nothing is cleared first.
			if (_busMappings.ModbusMappings != null && _busMappings.ModbusMappings.Count > 0)
			{
				foreach (ModbusMapping modbusMapping in _busMappings.ModbusMappings.Values)
				{
					var parameterMapping = CreateParameterMapping(modbusMapping);
					Mappings.Add(parameterMapping);
				}
			}
		}

		private static ModbusParameterMappingBase CreateParameterMapping(ModbusMapping modbusMapping)
		{
			// GetType is compared for equality, so only the nine listed closed types match. A
			// subclass of, say, ModbusMapping<int> falls through to the exception.
			Type mappingType = modbusMapping.GetType();

			if (mappingType == typeof(ModbusMapping<int>))
			{
				// The cast lets overload resolution infer T as int and pick the generic overload.
				// Passing the uncast base reference would bind back to this method instead.
				return CreateParameterMapping((ModbusMapping<int>)modbusMapping);
			}

			if (mappingType == typeof(ModbusMapping<bool>))
			{
				return CreateParameterMapping((ModbusMapping<bool>)modbusMapping);
			}

			if (mappingType == typeof(ModbusMapping<uint>))
			{
				return CreateParameterMapping((ModbusMapping<uint>)modbusMapping);
			}

			if (mappingType == typeof(ModbusMapping<byte>))
			{
				return CreateParameterMapping((ModbusMapping<byte>)modbusMapping);
			}

			if (mappingType == typeof(ModbusMapping<string>))
			{
				return CreateParameterMapping((ModbusMapping<string>)modbusMapping);
			}

			if (mappingType == typeof(ModbusMapping<ulong>))
			{
				return CreateParameterMapping((ModbusMapping<ulong>)modbusMapping);
			}

			if (mappingType == typeof(ModbusMapping<float>))
			{
				return CreateParameterMapping((ModbusMapping<float>)modbusMapping);
			}

			if (mappingType == typeof(ModbusMapping<ushort[]>))
			{
				return CreateParameterMapping((ModbusMapping<ushort[]>)modbusMapping);
			}
			
			if (mappingType == typeof(ModbusMapping<float[]>))
			{
				return CreateParameterMapping((ModbusMapping<float[]>)modbusMapping);
			}

			throw new ArgumentOutOfRangeException("modbusMapping", "The parameter type is not implemented.");
		}

		private static ModbusParameterMappingBase CreateParameterMapping<T>(ModbusMapping<T> modbusMapping)
		{
			switch (modbusMapping.ModbusFunction)
			{
				case ModbusFunction.HoldingRegister:
					// Holding registers get both ConvertToTargetType and ConvertFromTargetType,
					// while input registers get only ConvertToTargetType. StartBitPosition and
					// NumberOfBits are cast to int in both cases.
					return CreateHoldingRegisterParameterMapping(modbusMapping.ParameterId, modbusMapping.StartAddress, (int)modbusMapping.StartBitPosition, (int)modbusMapping.NumberOfBits, modbusMapping.ConvertToTargetType, modbusMapping.ConvertFromTargetType);
				case ModbusFunction.InputRegister:
					return CreateInputRegisterParameterMapping(modbusMapping.ParameterId, modbusMapping.StartAddress, (int)modbusMapping.StartBitPosition, (int)modbusMapping.NumberOfBits, modbusMapping.ConvertToTargetType);
				default:
					throw new ArgumentOutOfRangeException("modbusMapping", "The modbus function is not implemented.");
			}
		}
	}
}
