using System;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Online;
using Fdt;

namespace SydaRio.DtmManager.Communication.Modbus.ParameterMapping
{
    /// <summary>
    /// Modbus input register parameter mapping.
    /// </summary>
    public class InputRegisterParameterMapping<T> : InputRegisterParameterMappingBase
    {
        #region Private fields

        private ConvertToTargetType<T> _convertToTargetType;

        #endregion

        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InputRegisterParameterMapping&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="address">The register address.</param>
        /// <param name="bitPosition">The bit position.</param>
        /// <param name="bitLength">The bit length.</param>
        /// <param name="convertToTargetType">The conversion from ushort[] to target type.</param>
        /// <exception cref="ArgumentException">When something is wrong.</exception>
        public InputRegisterParameterMapping(String parameterId , UInt16 address, Int32 bitPosition, Int32 bitLength, ConvertToTargetType<T> convertToTargetType)
            : base(parameterId, address, bitPosition, bitLength)
        {
            // Input registers are only read, so only the conversion from raw registers is needed,
            // and it is checked here.
            InitializeConverter(convertToTargetType);
        }

        #endregion

        #region Public methods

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
            // When the parameter is missing or of another type, the raw data is dropped with no
            // error.
            OnlineValueParameter parameter = parameterAccess.GetParameter(ParameterId) as OnlineValueParameter;
            if (parameter != null)
            {
                // The converter gets the bit position and bit length so it can take out the field.
                // Example: bit position 4 with length 8 means bits 4 to 11 of the first register.
                T value = _convertToTargetType(rawData, BitPosition, BitLength);
                parameter.SetValue(value);
                // A valid read clears the insecure flag and error text set by an earlier failure.
                parameter.IsInsecure = false;
                parameter.ErrorInfo = null;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Initializes the converters.
        /// </summary>
        /// <param name="convertToTargetType">The conversion from ushort[] to target type.</param>
        private void InitializeConverter(ConvertToTargetType<T> convertToTargetType)
        {
            if (convertToTargetType == null)
            {
                throw new System.ArgumentNullException("convertToTargetType");
            }
            _convertToTargetType = convertToTargetType;
        }

        #endregion
    }
}
