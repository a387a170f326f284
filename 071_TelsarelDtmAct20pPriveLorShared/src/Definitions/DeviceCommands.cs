namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions
{
    /// <summary>
    /// Ids of the DTM's command functions (handled by the BusinessLogic's CommandFunctionProvider).
    /// </summary>
    public enum DeviceCommands
    {
        Calibration_Restore_Factory_Calibration = 1
    }
}
