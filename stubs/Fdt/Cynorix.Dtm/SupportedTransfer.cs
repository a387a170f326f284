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
        CanWriteDataToDevice = PcToDevice,
        CanReadDataFromDevice = DeviceToPc
    }
}
