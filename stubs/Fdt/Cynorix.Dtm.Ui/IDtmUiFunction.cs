// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.IDtmUiFunction interface: a DTM user interface function.
using System;
using Cynorix.Dtm.Functions;
using Fdt;
using Fdt.Frame;

namespace Cynorix.Dtm.Ui
{
    public interface IDtmUiFunction
    {
        string DtmSystemGuiLabel { get; set; }

        TraceEventType TraceLevel { get; set; }

        IAsyncResult BeginInit(string dtmRootPath, int functionId, string initData, TypeInfo dtmTypeInfo, IDtmUiMessaging dtmUiMessaging, UserInfo userInfo, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Guid invokeId, bool showIdentificationArea, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void EndInit(IAsyncResult asyncResult);

        IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState);

        FunctionResult EndClose(IAsyncResult asyncResult);
    }
}
