// Stand-in for Cynorix.Dtm.Functions.StandardActionId, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Functions
{
    public enum StandardActionId
    {
        Apply,
        Close,
        Help,
        Ok,
        Cancel,
        CloseUserInterface,
        /// <summary>One button that ends a dialog (OK or Cancel).</summary>
        OkCancel,
        Refresh
    }
}
