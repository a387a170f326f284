// Stand-in for the FDT 2 standard's Cynorix.Dtm.Functions.ICommandFunction interface: runs a DTM function
// without user interface.
using System;
using Fdt;

namespace Cynorix.Dtm.Functions
{
    public interface ICommandFunction
    {
        IAsyncResult BeginExecute(int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelExecute(IAsyncResult asyncResult);

        FunctionResult EndExecute(IAsyncResult asyncResult);
    }
}
