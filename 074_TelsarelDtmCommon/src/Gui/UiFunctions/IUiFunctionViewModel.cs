/*
 * View model contract for a UI function. It is initialized with its component and reports its
 * operation mode. It handles apply, close, help and custom actions chosen by id, and runs a close
 * operation that takes a progress callback.
 */
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.Gui;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    using Fdt;

    public interface IUiFunctionViewModel
    {
        OperationMode OperationMode { get; }

        void Initialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent);

        void HandleApply();

        void HandleClose();

        void HandleHelp();

        void PerformCloseOperation(ManualDtmOperation operation, ProgressCallback progress);

        void HandleCustomAction(int actionId);
    }
}
