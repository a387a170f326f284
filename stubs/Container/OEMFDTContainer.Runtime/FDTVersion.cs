// Stands in for the container's FDTVersion: the FDT generation of a DTM.
namespace OEMFDTContainer.Runtime
{
    public enum FDTVersion
    {
        FdtVersion12 = 12,
        FdtVersion2 = 20
    }
}
