/*
 * Abstract base for SDO parameter mappings. It forwards the bus addressing data to its parent, and
 * each subclass must supply both directions: encoding a parameter to bytes and decoding bytes back
 * into it.
 */
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping
{
    internal abstract class SdoParameterMappingBase : CanOpenParameterMappingBase
    {
        #region Constructors

        protected SdoParameterMappingBase(string parameterId, ushort index, byte subindex, uint length, uint startAddress, byte encodedData)
            :base(parameterId, index, subindex, length, startAddress, encodedData)
        {
        }

        #endregion Constructors
        #region Methods

        public abstract byte[] GetValue(IParameterAccess parameterAccess);

        public abstract void SetValue(byte[] rawData, IParameterAccess parameterAccess);

        #endregion Methods
    }
}
