// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.Ui
{
    /// <summary>The state of a page's parameters the frame shows (unchanged, changed, errors, uncertain values).</summary>
    public enum ParametersSummaryState
    {
        Unchanged,
        HasChanges,
        HasErrors,
        Uncertains,
        ContainsUncertain
    }
}
