/*
 * Keeps the stored CANopen address of each known child DTM in step with what that child reports.
 * Only an address change does any work: it asks the child for its address info through the proxy
 * provider, copies the first reported address into the matching entry of the shared child list,
 * and saves that list. The other six notifications are accepted and ignored.
 */
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Network;
using SydaRio.DtmManager.Communication;
using System;
using System.Threading.Tasks;
using Telsarel.CANopen.DataTypes.Dtm.Network;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ChildCommunicationParts
{
  /// <summary>
  /// Implementation of child events.
  /// </summary>
  class ChildEvents : global::Cynorix.Dtm.IChildDtmEvents
  {
    /// <summary>
    /// Shared child list whose entries are changed in place and then saved as a whole.
    /// </summary>
    private readonly ChildList<CanOpenDeviceAddress, ChildDtmInfo<CanOpenDeviceAddress>> _childList;
    private readonly IDtmProxyProvider _dtmProxyProvider;
    private readonly IDtmLogger _logger;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="childList">The child list.</param>
    /// <param name="dtmProxyProvider">The DTM proxy provider</param>
    /// <param name="logger">The logger.</param>
    public ChildEvents(ChildList<CanOpenDeviceAddress, ChildDtmInfo<CanOpenDeviceAddress>> childList, IDtmProxyProvider dtmProxyProvider, IDtmLogger logger)
    {
      _childList = childList;
      _dtmProxyProvider = dtmProxyProvider;
      _logger = logger;
    }

    /// <inhericdoc />
    public async void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId)
    {
      // Because the method is async void, the caller cannot await it or observe a failure, so any
      // exception from the proxy call, the lookup, the cast or the save is caught here and only
      // logged.
      try
      {
        // The child is queried before the lookup, so a child missing from the list still gets a
        // proxy call whose result is then dropped.
        var addressInfo = await _dtmProxyProvider.CallDtmProxy(childDtmSystemTag, proxy => proxy.NetworkData.GetAddressInfo(protocolId)).ConfigureAwait(false);
        var childDtmInfo = _childList.GetChildDtmInfo(childDtmSystemTag);
        // Children unknown to the list are skipped without saving.
        if (childDtmInfo == null)
          return;

        // Only the first reported address is used. An empty address list, or a first address of
        // another type, throws and ends up in the log below.
        childDtmInfo.DeviceAddress.Address = ((DeviceAddress<CanOpenDeviceAddress>)addressInfo.DeviceAddresses[0]).ProtocolSpecificDeviceAddress.Address;
        _childList.SaveWithTransaction();
      }
      catch (Exception e)
      {
        _logger.LogError(this, e, "Address info changed event failed.");
      }
    }

    #region Not Implemented events

    /// <inhericdoc />
    public void NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
    {
    }

    /// <inhericdoc />
    public void ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedIoSignalInfos)
    {
    }

    /// <inhericdoc />
    public void InstanceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
    {
    }

    /// <inhericdoc />
    public void InstanceDataValueChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
    {
    }

    /// <inhericdoc />
    public void DeviceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
    {
    }

    /// <inhericdoc />
    public void GeneralChildDataChanged(Guid childDtmSystemTag)
    {
    }

    #endregion Not Implemented events
  }
}
