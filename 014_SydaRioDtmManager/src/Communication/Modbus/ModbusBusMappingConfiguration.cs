using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SydaRio.DtmManager.Communication.Modbus
{
    /// <summary>
    /// Defines the Modbus mapping configuration for transactions.
    /// </summary>
    /// <exception cref="ArgumentNullException">The mappings is a null reference (Nothing in Visual Basic).</exception>
    /// <exception cref="ArgumentException">The readIOsMaximumQuantity should be within 1 ~ 2000.</exception>
    /// <exception cref="ArgumentException">The readRegistersMaximumQuantity should be within 1 ~ 125.</exception>
    /// <exception cref="ArgumentException">The writeIOsMaximumQuantity should be within 1 ~ 1968.</exception>
    /// <exception cref="ArgumentException">The writeRegistersMaximumQuantity should be within 1 ~ 123.</exception>
    internal class ModbusBusMappingConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModbusBusMappingConfiguration"/> class.
        /// </summary>
        /// <param name="mappings">The mappings.</param>
        /// <param name="maskWriteNotSupport">If the device doesn't support mask write to bits, set to true.</param>
        /// <param name="readIOsMaximumQuantity">The maximum amount of IOs that can be read in one transaction.</param>
        /// <param name="readRegistersMaximumQuantity">The maximum amount of registers that can be read in one transaction.</param>
        /// <param name="writeIOsMaximumQuantity">The maximum amount of IOs that can be written in one transaction.</param>
        /// <param name="writeRegistersMaximumQuantity">The maximum amount of registers that can be written in one transaction.</param>
        public ModbusBusMappingConfiguration(IEnumerable<ModbusParameterMappingBase> mappings, bool maskWriteNotSupport, int readIOsMaximumQuantity, int readRegistersMaximumQuantity, int writeIOsMaximumQuantity, int writeRegistersMaximumQuantity)
        {
            // Mappings may be empty, but not null.
            if (mappings == null)
            {
                throw new System.ArgumentNullException("mappings");
            }
            // Each limit must be at least 1; 0 or negative values are rejected like ones above the
            // cap.
            if (readIOsMaximumQuantity <= 0 || readIOsMaximumQuantity > 2000)
            {
                // The message is built with the invariant culture, so it reads the same on every
                // locale.
                throw new System.ArgumentException(string.Format(CultureInfo.InvariantCulture, "The maximumQuantity should be within 1 ~ {0}.", 2000.ToString(CultureInfo.InvariantCulture)), "readIOsMaximumQuantity");
            }
            // Registers are 16 bits; 125 registers make 250 data bytes in one read response.
            if (readRegistersMaximumQuantity <= 0 || readRegistersMaximumQuantity > 125)
            {
                throw new System.ArgumentException(string.Format(CultureInfo.InvariantCulture, "The maximumQuantity should be within 1 ~ {0}.", 125.ToString(CultureInfo.InvariantCulture)), "readRegistersMaximumQuantity");
            }
            // maximumQuantities based on Modbus spec.
            if (writeIOsMaximumQuantity <= 0 || writeIOsMaximumQuantity > 1968)
            {
                throw new System.ArgumentException(string.Format(CultureInfo.InvariantCulture, "The maximumQuantity should be within 1 ~ {0}.", 1968.ToString(CultureInfo.InvariantCulture)), "writeIOsMaximumQuantity");
            }
            // 123 registers make 246 data bytes in one write request.
            if (writeRegistersMaximumQuantity <= 0 || writeRegistersMaximumQuantity > 123)
            {
                throw new System.ArgumentException(string.Format(CultureInfo.InvariantCulture, "The maximumQuantity should be within 1 ~ {0}.", 123.ToString(CultureInfo.InvariantCulture)), "writeRegistersMaximumQuantity");
            }
            // The mappings are stored by reference, so a lazy sequence is enumerated again on each
            // later use.
            this.Mappings = mappings;
            this.MaskWriteNotSupport = maskWriteNotSupport;
            this.ReadIOsMaximumQuantity = readIOsMaximumQuantity;
            this.ReadRegistersMaximumQuantity = readRegistersMaximumQuantity;
            this.WriteIOsMaximumQuantity = writeIOsMaximumQuantity;
            this.WriteRegistersMaximumQuantity = writeRegistersMaximumQuantity;
        }

        /// <summary>
        /// Gets the mappings.
        /// </summary>
        /// <value>The mappings.</value>
        public IEnumerable<ModbusParameterMappingBase> Mappings
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether mask write to bits are not supported.
        /// </summary>
        public bool MaskWriteNotSupport
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating the maximum amount of IOs that can be read in one transaction.
        /// </summary>
        /// <value>The read IOs maximum quantity.</value>
        public int ReadIOsMaximumQuantity
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating the maximum amount of registers that can be read in one transaction.
        /// </summary>
        /// <value>The read registers maximum quantity.</value>
        public int ReadRegistersMaximumQuantity
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating the maximum amount of IOs that can be written in one transaction.
        /// </summary>
        /// <value>The write IOs maximum quantity.</value>
        public int WriteIOsMaximumQuantity
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating the maximum amount of registers that can be written in one transaction.
        /// </summary>
        /// <value>The write registers maximum quantity.</value>
        public int WriteRegistersMaximumQuantity
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the holding register mappings.
        /// </summary>
        /// <returns>Holding register mappings</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "[CM] API requirement.")]
        public IEnumerable<ModbusParameterMappingBase> GetHoldingRegisterMappings()
        {
            // A new list is built on every call, in the order of Mappings; only holding register
            // mappings are kept.
            List<ModbusParameterMappingBase> holdingRegisterMappings = new List<ModbusParameterMappingBase>();
            foreach (ModbusParameterMappingBase mapping in this.Mappings)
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
