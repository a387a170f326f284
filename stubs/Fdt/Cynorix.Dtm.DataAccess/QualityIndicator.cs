// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.DataAccess
{
    /// <summary>How good a value is.</summary>
    public enum QualityIndicator
    {
        Good,
        GoodWithNoStatusInformation,
        Uncertain,
        Bad
    }
}
