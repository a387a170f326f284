// Stand-in for the data context the DTM component runtime gives a user interface function (only what the parts call).
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.UserInterface
{
    /// <summary>The data a user interface function reads within one operation.</summary>
    public interface IUserInterfaceFunctionDataContext
    {
        /// <summary>Reads the function's optional data, as response messages of the given request and response types.</summary>
        FdtList<DtmResponseMessage> ReadOptionalData<TResponse, TRequest>()
            where TResponse : DtmResponseMessage
            where TRequest : DtmRequestMessage;
    }
}
