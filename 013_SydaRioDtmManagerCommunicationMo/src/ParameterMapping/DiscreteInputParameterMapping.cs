using System;
using System.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Online;
using Fdt;

namespace SydaRio.DtmManager.Communication.Modbus.ParameterMapping
{
    /// <summary>
    /// A Modbus parameter mapping for discrete input register
    /// </summary>
    public class DiscreteInputParameterMapping : ModbusParameterMappingBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscreteInputParameterMapping"/> class.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="address">The register address.</param>
        /// <param name="bitPosition">The bit position. Must be 0.</param>
        /// <param name="bitLength">The bit length. Must be 1.</param>
        /// <exception cref="ArgumentException">When something is wrong.</exception>
        public DiscreteInputParameterMapping(String parameterId, UInt16 address, Int32 bitPosition, Int32 bitLength)
            : base(parameterId, address, bitPosition, bitLength)
        {
        }

        /// <summary>
        /// Sets the value to specified parameter access.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="parameterAccess">The parameter access.</param>
        /// <remarks>
        /// When being called, value of bitLength must be 1.
        /// </remarks>
        public void SetValue(Boolean value, SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess)
        {
            if (parameterAccess == null)
            {
                throw new System.ArgumentNullException("parameterAccess");
            }
            // When the parameter is missing or of another type, the value read from the device is
            // dropped with no error.
            OnlineValueParameter parameter = parameterAccess.GetParameter(ParameterId) as OnlineValueParameter;
            if (parameter != null)
            {
                parameter.SetValue((Boolean)Convert.ChangeType(value, typeof(Boolean), CultureInfo.InvariantCulture));
                // A valid read clears the insecure flag and error text set by an earlier failure.
                parameter.IsInsecure = false;
                parameter.ErrorInfo = null;
            }
        }
    }
}
