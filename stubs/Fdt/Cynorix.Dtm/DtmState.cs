// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm
{
    /// <summary>The life-cycle state of a DTM instance.</summary>
    public enum DtmState
    {
        Created,
        Initialized,
        Released
    }
}
