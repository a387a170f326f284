// Stand-in for Cynorix.Dtm.SupportedTransfer, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm
{
    public enum SupportedTransfer
    {
        None,
        PcToDevice,
        DeviceToPc,
        Readout,
        Full,
        Upload = 8,
        Download = 16,
        All = Upload | Download,
        CanWriteDataToDevice = PcToDevice,
        CanReadDataFromDevice = DeviceToPc
    }
}
