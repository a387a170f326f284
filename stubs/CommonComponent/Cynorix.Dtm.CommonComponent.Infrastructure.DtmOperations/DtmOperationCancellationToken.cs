// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    /// <summary>Tells a running operation that it was cancelled.</summary>
    public class DtmOperationCancellationToken
    {
        private volatile bool _isCancellationRequested;

        public bool IsCancellationRequested => _isCancellationRequested;

        internal void Cancel()
        {
            _isCancellationRequested = true;
        }

        public void ThrowIfCancellationRequested()
        {
            if (_isCancellationRequested)
                throw new System.OperationCanceledException();
        }
    }
}
