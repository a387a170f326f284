// Stand-in for the FDT 2 standard's Fdt.Frame.IDtmProxyRoleAccess interface.
namespace Fdt.Frame
{
    public interface IDtmProxyRoleAccess
    {
    }
}
