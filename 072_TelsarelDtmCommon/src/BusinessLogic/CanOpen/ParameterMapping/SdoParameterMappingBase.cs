/*
 * Abstract base for SDO mappings, adding a read and write contract: one side turns a parameter's
 * value into bytes for the device, the other writes device bytes back into it.
 */
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping
{
    internal abstract class SdoParameterMappingBase : CanOpenParameterMappingBase
    {
        protected SdoParameterMappingBase(string parameterId, ushort index, byte subindex, uint length, uint startAddress, byte encodedData)
            : base(parameterId, index, subindex, length, startAddress, encodedData)
        {
        }

        /// <summary>
        /// Returns the bytes to send for this mapping's parameter.
        /// </summary>
        public abstract byte[] GetValue(IParameterAccess parameterAccess);

        public abstract void SetValue(byte[] rawData, IParameterAccess parameterAccess);
    }
}
