// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.UserInterface
{
    /// <summary>The running user interface function as its UI sees it.</summary>
    public interface IUserInterfaceFunctionController
    {
        /// <summary>The id of the function (a DTM's page or action id).</summary>
        int FunctionId { get; }

        /// <summary>The id of this invocation of the function.</summary>
        Guid InvokeId { get; }
    }
}
