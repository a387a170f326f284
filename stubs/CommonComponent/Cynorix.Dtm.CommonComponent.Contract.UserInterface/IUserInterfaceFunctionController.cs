// Stand-in for Cynorix.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunctionController, an interface of the DTM component runtime (only what the parts call).
using System;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.UserInterface
{
    public interface IUserInterfaceFunctionController
    {
        Guid InvokeId { get; }
        void SendCloseRequest();
        void SetCustomActions(FdtList<ApplicationSpecificActionItem> actionItems);
        void SetStandardActions(FdtList<StandardActionItem> actionItems);
        void SetModalResult(FunctionResult functionResult);
        void SetParametersSummaryState(ParametersSummaryState parametersSummaryState);
        /// <summary>The id of the function (a DTM's page or action id).</summary>
        int FunctionId { get; }
        /// <summary>Tells the frame where the function's data comes from.</summary>
        void SetDataSource(DataSource dataSource);
        /// <summary>Whether the frame wants the function to show its identification area.</summary>
        bool ShowIdentificationArea { get; }
    }
}
