// Stands in for the container's IFDT12xDTMProxy: an opened FDT 1.2 DTM, with its COM object.
namespace OEMFDTContainer.Runtime
{
    public interface IFDT12xDTMProxy : IDTMProxy
    {
        Jigfdt.Fdt100.IDtm FDTDTM { get; }
    }
}
