using System;
using Fdt;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.ParameterMapping
{
    /// <summary>
    /// Modbus holding register parameter mapping.
    /// </summary>
    public abstract class HoldingRegisterParameterMappingBase : ModbusParameterMappingBase
    {
        #region Protected constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HoldingRegisterParameterMappingBase"/> class.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="address">The register address.</param>
        /// <param name="bitPosition">The bit position.</param>
        /// <param name="bitLength">The bit length.</param>
        /// <exception cref="ArgumentException">When something is wrong.</exception>
        protected HoldingRegisterParameterMappingBase(String parameterId, UInt16 address, Int32 bitPosition, Int32 bitLength)
            : base(parameterId, address, bitPosition, bitLength)
        {
        }

        #endregion

        /// <summary>
        /// Gets value from specified parameter access.
        /// </summary>
        /// <param name="parameterAccess">The parameter access being written to.</param>
        /// <returns>The value.</returns>
        public abstract UInt16[] GetValue(SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess);

        /// <summary>
        /// Sets the value to specified parameter access.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="parameterAccess">The parameter access being read from.</param>
        public abstract void SetValue(UInt16[] rawData,  SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess);
    }
}
