// Stand-in for the FDT 2 standard's Cynorix.Dtm.Functions.IStaticFunction interface.
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Fdt;
using Fdt.Deployment;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
namespace Cynorix.Dtm.Functions
{
    public interface IStaticFunction
    {
        IAsyncResult BeginExecute(int functionId, Fdt.FdtList<Cynorix.Dtm.Functions.FunctionArgument> parameters, Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState);
        IAsyncResult BeginRelease(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelExecute(IAsyncResult asyncResult);
        Cynorix.Dtm.Functions.FunctionResult EndExecute(IAsyncResult asyncResult);
        void EndRelease(IAsyncResult asyncResult);
        void Init(Guid staticFunctionTag, string dtmRootPath, Fdt.Frame.ITrace trace, Fdt.Frame.TraceEventType traceLevel);
    }
}
