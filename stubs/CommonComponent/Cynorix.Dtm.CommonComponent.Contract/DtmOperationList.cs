// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System.Collections.Generic;

namespace Cynorix.Dtm.CommonComponent.Contract
{

    /// <summary>The names of the operations running in parallel and in sequence.</summary>
    public class DtmOperationList
    {
        public List<string> ParallelDtmOperations { get; } = new List<string>();

        public List<string> SequentialDtmOperations { get; } = new List<string>();
    }
}
