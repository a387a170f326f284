namespace Telsarel.Dtm.TorteVo.Shared.Definitions
{
    /// <summary>
    /// The ids of the DTM's functions: each is the id its user interface function is declared with.
    /// </summary>
    public enum MenuItemIds
    {
        ResetFactoryCalibration = 1,
        Sync = 14,
        OfflineOperation = 8,
        OnlineOperation = 10,
        Simulation = 5,
        Calibration = 12,
        Observe = 16,
    }
}
