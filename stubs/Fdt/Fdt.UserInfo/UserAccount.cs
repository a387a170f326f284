// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt.UserInfo
{
    /// <summary>The account kinds a frame application logs a user in with.</summary>
    public enum UserAccount
    {
        Observer,
        Operator,
        Maintenance,
        PlanningEngineer,
        Administrator
    }
}
