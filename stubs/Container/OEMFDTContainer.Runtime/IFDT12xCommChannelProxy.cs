// Stands in for the container's IFDT12xCommChannelProxy: a channel of an FDT 1.2 DTM, which offers its own functions.
using Cynorix.Dtm.Functions;

namespace OEMFDTContainer.Runtime
{
    public interface IFDT12xCommChannelProxy : ICommChannelProxy, IProxyBaseFunctions
    {
        void ExecuteFunction(FunctionItem function);
    }
}
