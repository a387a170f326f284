namespace Telsarel.ModbusCouplerGtw.Dtm
{
    /// <summary>
    /// Functions whose user interface messages the coupler's device model handles; the value is the id
    /// of the function that sends them.
    /// </summary>
    public enum FdtAction
    {
        ComXferSetParameterMcgwModuleParameterize = DataAccess.ModbusCouplerGtwConstant.ModuleParameterizePageFunctionId
    }
}
