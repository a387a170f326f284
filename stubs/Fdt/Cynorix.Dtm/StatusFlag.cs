// Stand-in for Cynorix.Dtm.StatusFlag, the FDT 2 (NAMUR NE 107) status of a device (only what the parts call).
namespace Cynorix.Dtm
{
    public enum StatusFlag
    {
        Ok,
        Maintenance,
        OutOfSpecification,
        FunctionCheck,
        Failure,
    }
}
