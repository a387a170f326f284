// Stand-in for the FDT 2 standard's ParametersSummaryState: summary of a user interface's parameter states.
namespace Cynorix.Dtm.Ui
{
    public enum ParametersSummaryState
    {
        AllValuesValid,
        ContainsInvalidValue,
        ContainsInsecureValue,
        ContainsValueChangedByUser
    }
}
