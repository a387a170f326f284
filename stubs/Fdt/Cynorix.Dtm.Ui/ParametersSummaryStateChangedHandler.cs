// Stand-in for the FDT 2 standard's ParametersSummaryStateChangedHandler delegate.
namespace Cynorix.Dtm.Ui
{
    public delegate void ParametersSummaryStateChangedHandler(ParametersSummaryState newSummaryState);
}
