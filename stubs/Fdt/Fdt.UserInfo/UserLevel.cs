// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt.UserInfo
{
    /// <summary>
    /// The access level a DTM grants. Write, Full and Expert are the levels that may change device
    /// data; Observer the lowest.
    /// </summary>
    public enum UserLevel
    {
        Observer,
        Operator,
        Maintenance,
        Engineer,
        Expert,
        Write,
        Full
    }
}
