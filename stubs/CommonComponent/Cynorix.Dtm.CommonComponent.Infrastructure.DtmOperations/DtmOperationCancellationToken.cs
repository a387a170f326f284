// Stand-in for the DTM component runtime's DtmOperationCancellationToken: the cancel flag an
// operation's work checks.
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class DtmOperationCancellationToken
    {
        private volatile bool _isCancellationRequested;

        public bool IsCancellationRequested
        {
            get { return _isCancellationRequested; }
        }

        public void ThrowIfCancellationRequested()
        {
            if (_isCancellationRequested)
            {
                throw new FdtOperationCancelledException("The operation was cancelled.");
            }
        }

        internal void Cancel()
        {
            _isCancellationRequested = true;
        }
    }
}
