/*
 * Presents the component's parent channel to a child as a Modbus TCP channel. It advertises only
 * Modbus TCP and hands out a CbxParentCommunicationAdapter built with a ModbusToCbxTransformer for
 * the given device id. The sequential communication setting is read from and written to the
 * component's real parent channel.
 */
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt.Modbus;
using System.Collections.Generic;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication.CbxAdapters
{
  internal class CbxParentCommunicationChannelAdapter : IParentCommunicationChannel
  {
    private readonly IDtmComponent _component;

    public CbxParentCommunicationChannelAdapter(IDtmComponent component, string deviceId)
    {
      _component = component;
      // Children see only this fixed list. The wrapped adapter decides on CBX from the real parent
      // channel's protocols, not from this list.
      SupportedProtocols = new BusCategory[] { new BusCategory(ModbusTCPInfo.ProtocolId, "Modbus TCP", BusCategory.CategoryType.Manufacturer) };
      Communication = new CbxParentCommunicationAdapter(component, new ModbusToCbxTransformer(deviceId));
    }

    /// <inheritdoc />
    public IParentCommunication Communication { get; private set; }

    /// <inheritdoc />
    public IScanning Scanning { get; }

    /// <inheritdoc />
    public ISubscription Subscription { get; }

    /// <inheritdoc />
    public IEnumerable<BusCategory> SupportedProtocols { get; private set; }

    /// <inheritdoc />
    public bool UseSequentialCommunication
    {
      get { return _component.ParentCommunicationChannel.UseSequentialCommunication; }
      set { _component.ParentCommunicationChannel.UseSequentialCommunication = value; }
    }
  }
}
