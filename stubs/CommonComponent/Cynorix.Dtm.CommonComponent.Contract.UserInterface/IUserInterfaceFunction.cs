// Stand-in for Cynorix.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction, an interface of the DTM component runtime (only what the parts call).
using System;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.UserInterface
{
    public interface IUserInterfaceFunction
    {
        string DtmSystemGuiLabel { get; set; }
        UiOperationMode OperationMode { get; }
        IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void EndInitialize(IAsyncResult asyncResult);
        IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState);
        void EndClose(IAsyncResult asyncResult);
        void ControlLoaded();
        object CreateControl();
        void InvokeCustomAction(int actionId);
        void InvokeStandardAction(StandardActionId action);
        void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation);
    }
}
