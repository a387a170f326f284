using System;
using System.Collections.Generic;
using System.Globalization;

using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

namespace SydaRio.DtmManager.Communication.Modbus
{
    /// <summary>
    /// The Bus-Mapping-Configuration for Modbus.
    /// </summary>
    /// <remarks>
    /// This configuration is necessary for the <see cref="ModbusBusMappingJob">Modbus-Bus-Mapping-Job</see>
    /// that will be created by the <see name="ModbusBusMappingModel.CreateBusMappingJob"/>-Method.
    /// </remarks>
    internal class ModbusBusMappingConfiguration
    {
        /// <summary>
        /// Constructs a <see cref="ModbusBusMappingConfiguration">Modbus-Bus-Mapping-Cofiguration</see> instance.
        /// </summary>
        public ModbusBusMappingConfiguration(IEnumerable<ModbusParameterMappingBase> mappings, bool maskWriteNotSupport, int readIOsMaximumQuantity, int readRegistersMaximumQuantity, int writeIOsMaximumQuantity, int writeRegistersMaximumQuantity)
        {
            // Null is rejected here, but an empty sequence is accepted and yields a job that maps
            // nothing.
            if (mappings == null)
            {
                throw new ArgumentNullException("mappings");
            }

            // 2000 is the largest bit count a single Modbus coil or discrete-input read can
            // request.
            if ((readIOsMaximumQuantity <= 0) || (readIOsMaximumQuantity > 2000))
            {
                throw new ArgumentException(string.Format("The maximumQuantity should be within 1 ~ {0}.", 2000.ToString(CultureInfo.InvariantCulture)), "readIOsMaximumQuantity");
            }

            // 125 is the largest register count a single Modbus read of holding or input registers
            // can request.
            if ((readRegistersMaximumQuantity <= 0) || (readRegistersMaximumQuantity > 125))
            {
                throw new ArgumentException(string.Format("The maximumQuantity should be within 1 ~ {0}.", 125.ToString(CultureInfo.InvariantCulture)), "readRegistersMaximumQuantity");
            }

            // 1968 is the largest coil count a single Modbus write-multiple-coils request can
            // carry.
            if ((writeIOsMaximumQuantity <= 0) || (writeIOsMaximumQuantity > 1968))
            {
                throw new ArgumentException(string.Format("The maximumQuantity should be within 1 ~ {0}.", 1968.ToString(CultureInfo.InvariantCulture)), "writeIOsMaximumQuantity");
            }

            // 123 is the largest register count a single Modbus write-multiple-registers request
            // can carry.
            if ((writeRegistersMaximumQuantity <= 0) || (writeRegistersMaximumQuantity > 123))
            {
                throw new ArgumentException(string.Format("The maximumQuantity should be within 1 ~ {0}.", 123.ToString(CultureInfo.InvariantCulture)), "writeRegistersMaximumQuantity");
            }

            // The sequence is stored as given, not copied, so later changes to the caller's
            // collection show through here.
            Mappings = mappings;
            MaskWriteNotSupport = maskWriteNotSupport;
            ReadIOsMaximumQuantity = readIOsMaximumQuantity;
            ReadRegistersMaximumQuantity = readRegistersMaximumQuantity;
            WriteIOsMaximumQuantity = writeIOsMaximumQuantity;
            WriteRegistersMaximumQuantity = writeRegistersMaximumQuantity;
        }

        /// <summary>
        /// Gets whether the mask-write function is not supported by the slave device.
        /// </summary>
        public bool MaskWriteNotSupport { get; private set; }

        /// <summary>
        /// Gets the maximal read IO quantity.
        /// </summary>
        public int ReadIOsMaximumQuantity { get; private set; }

        /// <summary>
        /// Gets the max input/holding register read quantity.
        /// </summary>
        public int ReadRegistersMaximumQuantity { get; private set; }

        /// <summary>
        /// Gets the maximal write IO quantity.
        /// </summary>
        public int WriteIOsMaximumQuantity { get; private set; }

        /// <summary>
        /// Gets the max holding register write quantity.
        /// </summary>
        public int WriteRegistersMaximumQuantity { get; private set; }

        /// <summary>
        /// Gets the mappings, which describe which bits and registers in the Modbus Server are used for parameter exchange.
        /// </summary>
        public IEnumerable<ModbusParameterMappingBase> Mappings { get; private set; }

        /// <summary>
        /// Gets the holding register parameter mappings.
        /// </summary>
        public IEnumerable<ModbusParameterMappingBase> GetHoldingRegisterMappings()
        {
            // Only holding registers are returned because they are the only register type that can
            // be written and so the only one needing a pre-read.
            List<ModbusParameterMappingBase> holdingRegisterMappings = new List<ModbusParameterMappingBase>();
            foreach (ModbusParameterMappingBase mapping in Mappings)
            {
                if (mapping is HoldingRegisterParameterMappingBase)
                {
                    holdingRegisterMappings.Add(mapping);
                }
            }

            return holdingRegisterMappings;
        }
    }
}
