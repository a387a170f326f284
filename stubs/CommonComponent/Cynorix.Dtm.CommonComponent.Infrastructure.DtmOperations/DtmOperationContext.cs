// Stand-in for the DTM component runtime's DtmOperationContext: what the work of a running
// operation sees of it.
namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public abstract class DtmOperationContext
    {
        private readonly DtmOperationCancellationToken _cancellationToken = new DtmOperationCancellationToken();

        protected DtmOperationContext(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public DtmOperationCancellationToken CancellationToken
        {
            get { return _cancellationToken; }
        }
    }
}
