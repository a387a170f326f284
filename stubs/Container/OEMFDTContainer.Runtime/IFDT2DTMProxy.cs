// Stands in for the container's IFDT2DTMProxy: an opened FDT 2 DTM, with its DTM object.
namespace OEMFDTContainer.Runtime
{
    public interface IFDT2DTMProxy : IDTMProxy
    {
        Cynorix.Dtm.IDtm FDTDTM { get; }
    }
}
