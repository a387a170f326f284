// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm
{
    /// <summary>Which way a DTM can transfer its data set.</summary>
    public enum SupportedTransfer
    {
        None,
        PcToDevice,
        DeviceToPc,
        Readout,
        Full
    }
}
