using System;
using System.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Online;
using Fdt;

namespace SydaRio.DtmManager.Communication.Modbus.ParameterMapping
{
    /// <summary>
    /// Modbus holding register parameter mapping.
    /// </summary>
    /// <typeparam name="T">Type of underlying parameter value.</typeparam>
    public class HoldingRegisterParameterMapping<T> : HoldingRegisterParameterMappingBase
    {
        #region Private fields

        /// <summary>
        /// Both converters are given the bit position and bit length of the mapping, so they can
        /// find the field in or around its registers.
        /// </summary>
        private ConvertToTargetType<T> _convertToTargetType;
        private ConvertFromTargetType<T> _convertFromTargetType;

        #endregion

        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HoldingRegisterParameterMapping&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="address">The register address.</param>
        /// <param name="bitPosition">The bit position.</param>
        /// <param name="bitLength">The bit length.</param>
        /// <param name="convertToTargetType">The conversion from ushort[] to target type.</param>
        /// <param name="convertFromTargetType">The conversion from target type to ushort[].</param>
        /// <exception cref="ArgumentException">When something is wrong.</exception>
        public HoldingRegisterParameterMapping(String parameterId, UInt16 address, Int32 bitPosition, Int32 bitLength, ConvertToTargetType<T> convertToTargetType, ConvertFromTargetType<T> convertFromTargetType)
            : base(parameterId, address, bitPosition, bitLength)
        {
             // Both converters are checked here, so a mapping can never be built without them.
             InitializeConverter(convertToTargetType, convertFromTargetType);
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Gets value from specified parameter access.
        /// </summary>
        /// <param name="parameterAccess">The parameter access being written to.</param>
        /// <returns>The value.</returns>
        public override UInt16[] GetValue(SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess)
        {
            if (parameterAccess == null)
            {
                throw new System.ArgumentNullException("parameterAccess");
            }
            OnlineValueParameter parameter = parameterAccess.GetParameter(ParameterId) as OnlineValueParameter;
            if (parameter != null)
            {
                // The stored value is converted to T with the current culture, because no format
                // provider is given. A value that cannot be converted throws here, before any
                // register data is built.
                T value = (T)Convert.ChangeType(parameter.GetValue(), typeof(T));
                // The returned registers hold the value at the mapping's bit position; the request
                // code copies only BitLength bits from them.
                return _convertFromTargetType(value, BitPosition, BitLength);
            }
            else
            {
                // A write cannot go on without the parameter, so a missing parameter ends it with
                // an FDT error.
                throw new FdtOperationFailedException(String.Format(CultureInfo.InvariantCulture, "Couldn't get the value of parameter {0}.", ParameterId));
            }
        }

        /// <summary>
        /// Sets the value to specified parameter access.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="parameterAccess">The parameter access being read from.</param>
        public override void SetValue(UInt16[] rawData, SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess)
        {
            if (parameterAccess == null)
            {
                throw new System.ArgumentNullException("parameterAccess");
            }
            OnlineValueParameter parameter = parameterAccess.GetParameter(ParameterId) as OnlineValueParameter;
            if (parameter != null)
            {
                // This runs on each read reply. When the parameter is missing or of another type,
                // the data is dropped with no error.
                T value = _convertToTargetType(rawData, BitPosition, BitLength);
                parameter.SetValue(value);
                // A valid read clears any error mark left by an earlier failure.
                parameter.IsInsecure = false;
                parameter.ErrorInfo = null;
            }
        }

        #endregion

        #region Private methos

        /// <summary>
        /// Initializes the converters.
        /// </summary>
        /// <param name="convertToTargetType">The conversion from ushort[] to target type.</param>
        /// <param name="convertFromTargetType">The conversion from target type to ushort[].</param>
        private void InitializeConverter(ConvertToTargetType<T> convertToTargetType, ConvertFromTargetType<T> convertFromTargetType)
        {
            if (convertToTargetType == null)
            {
                throw new System.ArgumentNullException("convertToTargetType");
            }
            if (convertFromTargetType == null)
            {
                throw new System.ArgumentNullException("convertFromTargetType");
            }
            _convertToTargetType = convertToTargetType;
            _convertFromTargetType = convertFromTargetType;
        }

        #endregion
    }
}
