// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.IDtmUiFunctionNonModal interface: a non-modal user
// interface that reports its data source, parameter summary and service mode, and offers actions.
namespace Cynorix.Dtm.Ui
{
    public interface IDtmUiFunctionNonModal : IDtmUiControlFunction
    {
        event DataSourceChangedHandler DataSourceChanged;

        event ParametersSummaryStateChangedHandler ParametersSummaryStateChanged;

        event ServiceModeActiveChangedHandler ServiceModeActiveChanged;

        UiOperationMode OperationMode { get; }

        ParametersSummaryState CurrentParameterSummaryState { get; }

        DataSource CurrentDataSource { get; }

        IApplicationSpecificActions CustomActions { get; }

        IStandardActions StandardActions { get; }
    }
}
