/*
 * Abstract base for one request's data. By default GetRequestData yields only this instance;
 * subclasses supply an end address and a maximum-memory-unit check.
 */
using System.Collections.Generic;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionCreation
{
    internal abstract class CanOpenTransactionRequestData
    {
        public virtual IEnumerable<CanOpenTransactionRequestData> GetRequestData()
        {
            return new List<CanOpenTransactionRequestData> { this };
        }

        protected abstract ushort GetEndAddress();

        protected abstract bool ExceedMaximumMemoryUnits(CanOpenParameterMappingBase mapping);
    }
}
