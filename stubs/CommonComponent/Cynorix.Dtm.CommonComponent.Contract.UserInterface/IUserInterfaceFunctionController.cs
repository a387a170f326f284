// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.UserInterface
{

    /// <summary>The running user interface function as its UI sees it: its ids and what it tells the frame.</summary>
    public interface IUserInterfaceFunctionController
    {
        /// <summary>The id of the function (a DTM's page or action id).</summary>
        int FunctionId { get; }

        /// <summary>The id of this invocation of the function.</summary>
        Guid InvokeId { get; }

        void SetParametersSummaryState(ParametersSummaryState state);

        void SetStandardActions(FdtList<StandardActionItem> actions);

        void SetCustomActions(FdtList<ApplicationSpecificActionItem> actions);

        /// <summary>Asks the frame to close the user interface.</summary>
        void SendCloseRequest();

        /// <summary>The result a modal user interface returns to whoever opened it.</summary>
        void SetModalResult(FunctionResult result);
    }
}
