// Stand-in for Cynorix.Dtm.SupportedTransfer, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm
{
    public enum SupportedTransfer
    {
        None,
        Readout = 3,
        Full,
        /// <summary>Data read from the device into the DTM.</summary>
        Upload = 8,
        /// <summary>Data written from the DTM to the device.</summary>
        Download = 16,
        All = Upload | Download
    }
}
