// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.UserInterface
{

    /// <summary>A DTM user interface function as the runtime drives it: initialise, create the control, actions, close.</summary>
    public interface IUserInterfaceFunction
    {
        IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void EndInitialize(IAsyncResult asyncResult);

        /// <summary>The control the frame shows (a WPF control).</summary>
        object CreateControl();

        void ControlLoaded();

        IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void EndClose(IAsyncResult asyncResult);

        void InvokeStandardAction(StandardActionId action);

        void InvokeCustomAction(int actionId);

        void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation);

        string DtmSystemGuiLabel { get; set; }

        UiOperationMode OperationMode { get; }
    }
}
