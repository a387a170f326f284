// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication
{
    /// <summary>Told when a connection is aborted by the other side.</summary>
    public delegate void AbortCallback(AbortMessage message);
}
