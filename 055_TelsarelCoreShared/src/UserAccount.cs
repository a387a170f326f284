namespace Telsarel.Core.Shared
{
    /// <summary>
    /// The user accounts a function item of the data model is released for; Constant maps each to
    /// the FDT user level.
    /// </summary>
    public enum UserAccount
    {
        Observer,
        Operator,
        Maintenance,
        PlanningEngineer,
        Administrator
    }
}
