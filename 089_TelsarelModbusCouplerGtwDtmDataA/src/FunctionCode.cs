using Telsarel.Core.Shared;

namespace Telsarel.ModbusCouplerGtw.Dtm
{
    /// <summary>
    /// Function ids of the coupler's user interface functions and of the module parameterize page's
    /// custom actions.
    /// </summary>
    public enum FunctionCode
    {
        OfflinePage = Constant.OfflinePageFunctionId,
        OnlinePage = Constant.OnlinePageFunctionId,
        DifferencePage = Constant.ComparePageFunctionId,
        DeviceAddressSetting = Constant.SetDeviceAddressPageFunctionId,
        DiagnosisPage = Constant.DiagnosisPageFunctionId,
        ModuleParameterize = DataAccess.ModbusCouplerGtwConstant.ModuleParameterizePageFunctionId,
        Restore = DataAccess.ModbusCouplerGtwConstant.CustomActionRestoreDefaultValues,
        Save = DataAccess.ModbusCouplerGtwConstant.CustomActionSaveModuleParameters
    }
}
