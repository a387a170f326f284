// Stand-in for the FDT 2 standard's Cynorix.Dtm.Functions.IStaticFunction interface.
using System;
using Fdt;
using Fdt.Frame;

namespace Cynorix.Dtm.Functions
{
    public interface IStaticFunction
    {
        IAsyncResult BeginExecute(int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState);
        IAsyncResult BeginRelease(ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelExecute(IAsyncResult asyncResult);
        FunctionResult EndExecute(IAsyncResult asyncResult);
        void EndRelease(IAsyncResult asyncResult);
        void Init(Guid staticFunctionTag, string dtmRootPath, ITrace trace, TraceEventType traceLevel);
    }
}
