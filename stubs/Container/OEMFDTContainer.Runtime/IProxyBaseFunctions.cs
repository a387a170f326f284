// Stands in for the container's IProxyBaseFunctions: the function list a DTM offers to the frame menus.
using Cynorix.Dtm.Functions;

namespace OEMFDTContainer.Runtime
{
    public interface IProxyBaseFunctions
    {
        FunctionInfo DTMFunctions { get; }
    }
}
