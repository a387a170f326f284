/*
 * Presents the component with a channel whose only listed protocol is Modbus TCP. The actual
 * traffic goes through a CbxParentCommunicationAdapter built on the same component, and the device
 * id given here is passed to that adapter's transformer. Reads and writes of the
 * sequential-communication setting go straight through to the channel reached via the component.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt.Modbus;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Communication.CbxAdapters
{
    // Replaces the ParentCommunicationChanel from the Host with a Modbus ParentCommunicationChannel
    // to allow modbus specific tasks such as scanning
    internal class CbxParentCommunicationChannelAdapter : IParentCommunicationChannel
    {
        private readonly IDtmComponent _component;

        public CbxParentCommunicationChannelAdapter(IDtmComponent component, string deviceId)
        {
            _component = component;
            SupportedProtocols = new[]
                {
                    new BusCategory(ModbusTCPInfo.ProtocolId, "Modbus TCP", BusCategory.CategoryType.Field)
                };
            // The adapter and its transformer are created once and kept for the lifetime of this
            // channel.
            Communication = new CbxParentCommunicationAdapter(component, new ModbusToCbxTransformer(deviceId));
        }

        public IParentCommunication Communication { get; private set; }

        public IScanning Scanning
        {
            get { throw new NotImplementedException(); }
        }

        public ISubscription Subscription
        {
            get { throw new NotImplementedException(); }
        }

        public IEnumerable<BusCategory> SupportedProtocols { get; private set; }

        public bool UseSequentialCommunication
        {
            get { return _component.ParentCommunicationChannel.UseSequentialCommunication; }
            set { _component.ParentCommunicationChannel.UseSequentialCommunication = value; }
        }
    }
}
