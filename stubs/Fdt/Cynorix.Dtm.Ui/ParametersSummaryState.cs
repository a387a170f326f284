// Stand-in for Cynorix.Dtm.Ui.ParametersSummaryState, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Ui
{
    public enum ParametersSummaryState
    {
        Invalid,
        Modified,
        Normal,
        Unavailable,
        AllValuesValid,
        ContainsInvalidValue,
        ContainsInsecureValue,
        ContainsValueChangedByUser,
        Unchanged,
        HasChanges,
        HasErrors,
        Uncertains,
        ContainsUncertain
    }
}
