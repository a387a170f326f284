using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Fdt;
using Cynorix.Communication;

using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Communication.Modbus
{
    /// <summary>
    /// Provides methods for asynchronous parameter exchange (reading and writing parameters) in a Modbus network.
    /// </summary>
    public abstract class ModbusBusMappingModel : BusMappingModelBase
    {
        /// <summary>
        /// Constructs a <see cref="ModbusBusMappingModel">Modbus-Bus-Mapping-Model</see> instance.
        /// </summary>
        protected ModbusBusMappingModel()
        {
        }

        /// <summary>
        /// Gets a list of objects that represent the mappings used for parameter exchange.
        /// </summary>
        /// <remarks>
        /// This is a pure helper method to manage the list of the mappings.
        /// Expected use of this method is in the constructor of an inherited model.
        /// This method does not have private access as there might be the need in some occasions afterwards to access the corresponding object, too.
        /// </remarks>
        protected IList<ModbusParameterMappingBase> Mappings => _mappings;

        /// <summary>
        /// Gets or sets whether the mask-write function is not supported by the slave device.
        /// </summary>
        protected bool MaskWriteNotSupport { get; set; }

        /// <summary>
        /// Sets the maximal read IO quantity.
        /// </summary>
        /// <remarks>The default value is 2,000.</remarks>
        /// <param name="maximumQuantity">The maximal read IO quantity.</param>
        protected void SetReadIOsMaximumQuantity(int maximumQuantity)
        {
            // The limit matches the protocol's per-request maximum for bit reads and the range
            // checked again by ModbusBusMappingConfiguration.
            if ((maximumQuantity <= 0) || (maximumQuantity > 2000))
            {
                throw new ArgumentException(string.Format("The maximumQuantity should be within 1 ~ {0}.", 2000.ToString(CultureInfo.InvariantCulture)), "maximumQuantity");
            }

            _readIOsMaximumQuantity = maximumQuantity;
        }

        /// <summary>
        /// Sets the max input/holding register read quantity.
        /// </summary>
        /// <remarks>The default value is 125.</remarks>
        /// <param name="maximumQuantity">Sets the max input/holding register read quantity.</param>
        protected void SetReadRegistersMaximumQuantity(int maximumQuantity)
        {
            // The limit matches the protocol's per-request maximum for register reads.
            if ((maximumQuantity <= 0) || (maximumQuantity > 125))
            {
                throw new ArgumentException(string.Format("The maximumQuantity should be within 1 ~ {0}.", 125.ToString(CultureInfo.InvariantCulture)), "maximumQuantity");
            }

            _readRegistersMaximumQuantity = maximumQuantity;
        }

        /// <summary>
        /// Sets the maximal write IO quantity.
        /// </summary>
        /// <remarks>The default value is 1,968.</remarks>
        /// <param name="maximumQuantity">The maximal write IO quantity.</param>
        protected void SetWriteIOsMaximumQuantity(int maximumQuantity)
        {
            // The limit matches the protocol's per-request maximum for multi-coil writes.
            if ((maximumQuantity <= 0) || (maximumQuantity > 1968))
            {
                throw new ArgumentException(string.Format("The maximumQuantity should be within 1 ~ {0}.", 1968.ToString(CultureInfo.InvariantCulture)), "maximumQuantity");
            }

            _writeIOsMaximumQuantity = maximumQuantity;
        }

        /// <summary>
        /// Sets the max holding register write quantity.
        /// </summary>
        /// <remarks>The default value is 123.</remarks>
        /// <param name="maximumQuantity">Sets the max holding register write quantity.</param>
        protected void SetWriteRegistersMaximumQuantity(int maximumQuantity)
        {
            // The limit matches the protocol's per-request maximum for multi-register writes.
            if ((maximumQuantity <= 0) || (maximumQuantity > 123))
            {
                throw new ArgumentException(string.Format("The maximumQuantity should be within 1 ~ {0}.", 123.ToString(CultureInfo.InvariantCulture)), "maximumQuantity");
            }

            _writeRegistersMaimumQuantity = maximumQuantity;
        }

        /// <summary>
        /// Create an instance of the <see cref="CoilParameterMapping">coil-parameter-mapping</see>.
        /// </summary>
        /// <param name="parameterId">The ID of the Parameter.</param>
        /// <param name="address">BitAddress of the coil.</param>
        /// <returns>Returns a <see cref="CoilParameterMapping">coil-parameter-mapping</see> instance.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="parameterId" />  is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="parameterId" /> is a zero-length string or empty.</exception>
        public static CoilParameterMapping CreateCoilParameterMapping(string parameterId, ushort address)
        {
            // A coil is a single bit, so the bit position is always 0 and the length always 1.
            return new CoilParameterMapping(parameterId, address, 0, 1);
        }

        /// <summary>
        /// Create an instance of the <see cref="DiscreteInputParameterMapping">discrete-input-parameter-mapping</see>.
        /// </summary>
        /// <param name="parameterId">The ID of the Parameter.</param>
        /// <param name="address">BitAddress of the discrete input.</param>
        /// <returns>Returns a <see cref="DiscreteInputParameterMapping">discrete-input-parameter-mapping</see> instance.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="parameterId" />  is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="parameterId" /> is a zero-length string or empty.</exception>
        public static DiscreteInputParameterMapping CreateDiscreteInputParameterMapping(string parameterId, ushort address)
        {
            // A discrete input is a single bit, so the bit position is always 0 and the length
            // always 1.
            return new DiscreteInputParameterMapping(parameterId, address, 0, 1);
        }

        /// <summary>
        /// Create an instance of the <see cref="HoldingRegisterParameterMapping{TValues}">holding-register-parameter-mapping</see>.
        /// </summary>
        /// <typeparam name="TValueType">The type of the value of the parameter.</typeparam>
        /// <param name="parameterId">The ID of the Parameter.</param>
        /// <param name="address">Address of the holding register.</param>
        /// <param name="bitPosition">Bit position of the holding register.</param>
        /// <param name="bitLength">Bit length of the holding register.</param>
        /// <param name="convertToTargetType">Method that converts the Modbus value to the target type value. Can be null.</param>
        /// <param name="convertFromTargetType">Method that converts the target value to a Modbus value. Can be null.</param>
        /// <returns>Returns a <see cref="HoldingRegisterParameterMapping{TValues}">holding-register-parameter-mapping</see> instance.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="parameterId" />  is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="parameterId" /> is a zero-length string or empty.</exception>
        public static HoldingRegisterParameterMapping<TValueType> CreateHoldingRegisterParameterMapping<TValueType>(string parameterId, ushort address, int bitPosition, int bitLength, ConvertToTargetType<TValueType> convertToTargetType, ConvertFromTargetType<TValueType> convertFromTargetType)
        {
            // A bitLength below 16 makes this mapping a candidate for pre-read when
            // MaskWriteNotSupport is set.
            return new HoldingRegisterParameterMapping<TValueType>(parameterId, address, bitPosition, bitLength, convertToTargetType, convertFromTargetType);
        }

        /// <summary>
        /// Create an instance of the <see cref="InputRegisterParameterMapping{TValues}">input-register-parameter-mapping</see>.
        /// </summary>
        /// <typeparam name="TValueType">The type of the value of the parameter.</typeparam>
        /// <param name="parameterId">The ID of the Parameter.</param>
        /// <param name="address">Address of the input register.</param>
        /// <param name="bitPosition">Bit position of the input register.</param>
        /// <param name="bitLength">Bit length of the input register.</param>
        /// <param name="convertToTargetType">Method that converts the Modbus value to the target type value. Can be null.</param>
        /// <returns>Returns a <see cref="InputRegisterParameterMapping{TValues}">input-register-parameter-mapping</see> instance.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="parameterId" />  is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="parameterId" /> is a zero-length string or empty.</exception>
        public static InputRegisterParameterMapping<TValueType> CreateInputRegisterParameterMapping<TValueType>(string parameterId, ushort address, int bitPosition, int bitLength, ConvertToTargetType<TValueType> convertToTargetType)
        {
            // There is no convertFromTargetType because input registers are read-only.
            return new InputRegisterParameterMapping<TValueType>(parameterId, address, bitPosition, bitLength, convertToTargetType);
        }

        #region private methods and fields
        private readonly List<ModbusParameterMappingBase> _mappings = new List<ModbusParameterMappingBase>();

        #region fields for Bus Mapping Configuration
        /// <summary>
        /// The defaults are the protocol maxima, so requests are packed as large as the protocol
        /// allows unless a derived model sets a lower limit.
        /// </summary>
        private int _readIOsMaximumQuantity = 2000;
        private int _readRegistersMaximumQuantity = 125;
        private int _writeIOsMaximumQuantity = 1968;
        private int _writeRegistersMaimumQuantity = 123;
        #endregion fields

        #region implement abstract members
        /// <summary>
        /// Each job takes a snapshot of the limits and the mask-write flag at creation time, but
        /// shares the live mapping list rather than a copy.
        /// </summary>
        public override BusMappingJobBase CreateBusMappingJob(ReadOnlyCollection<ParameterReadRequest> parameterReadRequests, ReadOnlyCollection<ParameterWriteRequest> parameterWriteRequests, IWorkingCopy workingCopy)
        {
            ModbusBusMappingConfiguration busMappingConfig = new ModbusBusMappingConfiguration(_mappings, MaskWriteNotSupport, _readIOsMaximumQuantity, _readRegistersMaximumQuantity, _writeIOsMaximumQuantity, _writeRegistersMaimumQuantity);
            return new ModbusBusMappingJob(parameterReadRequests, parameterWriteRequests, workingCopy, busMappingConfig);
        }
        #endregion
        #endregion
    }
}
