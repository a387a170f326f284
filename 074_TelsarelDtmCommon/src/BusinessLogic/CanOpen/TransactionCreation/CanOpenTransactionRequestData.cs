/*
 * Abstract base for request data: by default it reports itself as its only request item, and
 * subclasses supply the end-address and size-limit checks.
 */
using System.Collections.Generic;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionCreation
{
    internal abstract class CanOpenTransactionRequestData
    {
        public virtual IEnumerable<CanOpenTransactionRequestData> GetRequestData()
        {
            return new List<CanOpenTransactionRequestData>(){this};
        }

        protected abstract ushort GetEndAddress();

        protected abstract bool ExceedMaximumMemoryUnits(CanOpenParameterMappingBase mapping);
    }
}
