// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.Ui
{
    /// <summary>How a user interface function is operated by the frame.</summary>
    public enum UiOperationMode
    {
        None,
        Embedded,
        Modal
    }
}
