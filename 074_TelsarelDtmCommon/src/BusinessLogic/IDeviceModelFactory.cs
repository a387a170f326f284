/*
 * Factory contract with one parameterless creation method for each part of a device model. The
 * parts are the bus mapping, the communication provider, the comparison, the data sets, the
 * online, sync and update services, hardware, instance, device and network data, ports, reporting,
 * and the user interface connector.
 */
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Parameter.Model;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    public interface IDeviceModelFactory
    {
        #region Methods

        BusMappingModelBase CreateBusMappingModel();

        CommunicationProviderBase CreateCommunicationProvider();

        Cynorix.Dtm.IComparison CreateComparison();

        ICyclicUpdatesController CreateCyclicUpdatesController();

        IFunctionController CreateFunctionController();

        Cynorix.Dtm.IHardwareInformation CreateHardwareInformation();

        Cynorix.Dtm.DataAccess.IInstanceData CreateInstanceData();

        Cynorix.Dtm.DataAccess.IDeviceData CreateDeviceData();

        Cynorix.Dtm.Network.INetworkData CreateNetworkData();

        /// <summary>
        /// Offline and online data sets come from separate calls, returning an
        /// OfflineParameterModel and an OnlineParameterModel respectively.
        /// </summary>
        OfflineParameterModel CreateOfflineDataSet();

        OnlineParameterModel CreateOnlineDataSet();

        IOnlineDataUpdateService CreateOnlineDataUpdateService();

        Cynorix.Dtm.IOnlineOperation CreateOnlineOperation();

        Cynorix.Dtm.Network.IPorts CreatePorts();

        Cynorix.Dtm.IReporting CreateReporting();

        ISyncService CreateSyncService();

        ParameterExposure.UserInterfaceConnector CreateUserInterfaceConnector();

        #endregion Methods
    }
}
