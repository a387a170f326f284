// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.Functions
{
    /// <summary>The standard buttons of a DTM user interface.</summary>
    public enum StandardActionId
    {
        Ok,
        OK = Ok,
        Apply,
        Cancel,
        Help,
        Close,
        CloseUserInterface
    }
}
