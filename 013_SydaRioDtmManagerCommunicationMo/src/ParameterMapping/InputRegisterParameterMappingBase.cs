using System;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.ParameterMapping
{
    /// <summary>
    /// Modbus input register parameter mapping.
    /// </summary>
    public abstract class InputRegisterParameterMappingBase : ModbusParameterMappingBase
    {
        #region Protected constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InputRegisterParameterMappingBase"/> class.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="address">The register address.</param>
        /// <param name="bitPosition">The bit position.</param>
        /// <param name="bitLength">The bit length.</param>
        /// <exception cref="ArgumentException">When something is wrong.</exception>
        protected InputRegisterParameterMappingBase(String parameterId, UInt16 address, Int32 bitPosition, Int32 bitLength)
            : base(parameterId, address, bitPosition, bitLength)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets the value to specified parameter access.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="parameterAccess">The parameter access being read from.</param>
        public abstract void SetValue(UInt16[] rawData, SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess);

        #endregion
    }
}
