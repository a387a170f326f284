// Stand-in for the FDT 2 standard's Fdt.Frame.IAuditTrail interface.
namespace Fdt.Frame
{
    public interface IAuditTrail
    {
    }
}
