// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    /// <summary>What an operation's body is told about the operation it runs in.</summary>
    public class DtmOperationContext
    {
        public DtmOperationContext(DtmOperation operation)
        {
            Operation = operation;
        }

        public DtmOperation Operation { get; }

        public string Name => Operation.Name;
    }
}
