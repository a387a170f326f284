using System;
using System.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Online;
using Fdt;

namespace SydaRio.DtmManager.Communication.Modbus.ParameterMapping
{
    /// <summary>
    /// Modbus coil parameter mapping.
    /// </summary>
    public class CoilParameterMapping : ModbusParameterMappingBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CoilParameterMapping"/> class.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="address">The coil address.</param>
        /// <param name="bitPosition">The bit position. Must be 0.</param>
        /// <param name="bitLength">The bit length. Must be 1.</param>
        /// <exception cref="ArgumentException">When something is wrong.</exception>
        public CoilParameterMapping(String parameterId, UInt16 address, Int32 bitPosition, Int32 bitLength)
            : base(parameterId, address, bitPosition, bitLength)
        {
        }

        /// <summary>
        /// Gets the value from specified parameter access.
        /// </summary>
        /// <param name="parameterAccess">The parameter access.</param>
        /// <returns>The value of the parameter.</returns>
        public Boolean GetValue(SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess)
        {
            // This check runs before the lookup, so a missing access object fails with an argument
            // error and not a null reference.
            if (parameterAccess == null)
            {
                throw new System.ArgumentNullException("parameterAccess");
            }
            OnlineValueParameter parameter = parameterAccess.GetParameter(ParameterId) as OnlineValueParameter;
            if (parameter != null)
            {
                // The parameter's stored value must be a boolean; any other type fails at this
                // cast with an invalid cast error.
                return (Boolean)parameter.GetValue();
            }
            else
            {
                // A parameter that is missing, or that is not an online value parameter, ends the
                // read with an FDT error, because a coil write needs a value.
                throw new FdtOperationFailedException(String.Format(CultureInfo.InvariantCulture, "Couldn't get the value of parameter {0}.", ParameterId));
            }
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
                // A valid read clears any error mark left by an earlier failed transaction.
                parameter.IsInsecure = false;
                parameter.ErrorInfo = null;
            }
        }
    }
}
