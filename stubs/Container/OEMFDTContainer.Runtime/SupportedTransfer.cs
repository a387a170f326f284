// Stands in for the container's SupportedTransfer: which parameter transfers a DTM offers.
namespace OEMFDTContainer.Runtime
{
    public enum SupportedTransfer
    {
        None,
        Upload,
        Download,
        Both
    }
}
