using System;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping
{
    public abstract partial class CanOpenParameterMappingBase
    {
        #region Constructors

        /// <summary>
        /// Stores the values as given; nothing here checks the id, index or length.
        /// </summary>
        protected CanOpenParameterMappingBase(string parameterId, ushort index, byte subindex, uint length, uint startAddress, byte encodedData)
        {
            this.ParameterId = parameterId;
            this.Index = index;
            this.Subindex = subindex;
            this.Length = length;
            this.StartAddress = startAddress;
            this.EncodedData = encodedData;
        }

        #endregion Constructors
    }
}
