// Stand-in for Fdt.ApplicationId, an enum of the FDT 2 standard (only what the parts call).
namespace Fdt
{
    public enum ApplicationId
    {
    }
}
