/*
 * Presents the component's parent channel as one that supports only Modbus TCP, while its
 * Communication is a CBX adapter built once from the given device id and byte stream converter.
 * The adapter itself checks the component's parent channel for CBX at connect time, so callers
 * keep speaking Modbus either way. UseSequentialCommunication keeps no local state and reads and
 * writes the component's parent channel directly.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt.Modbus;
using Telsarel.Dtm.Common.BusinessLogic.Communication;


namespace Telsarel.Dtm.Common.BusinessLogic.Communication.CbxAdapters
{
    /// <summary>
    /// Adapter for the communication channel of the Plug&Play Dtm to be able to switch to CBX_Mode
    /// transparently. The adapter sets the supported protocol to Modbus TCP to be compatible with the
    /// frame adapter mechanisms.
    /// </summary>
    public class CbxParentCommunicationChannelAdapter : IParentCommunicationChannel
    {
        private readonly IDtmComponent _component;

        public CbxParentCommunicationChannelAdapter(IDtmComponent component, string deviceId, IModbusByteStreamConverter modbusByteStreamConverter)
        {
            _component = component;
            // A fixed single category, so code that picks a frame adapter by protocol always sees
            // Modbus TCP, whatever the real parent channel offers.
            SupportedProtocols = new[]
                {
                    new BusCategory(ModbusTCPInfo.ProtocolId, "Modbus TCP", BusCategory.CategoryType.Communication)
                };
            // Created once here; the same adapter and transformer serve every call for the
            // lifetime of this channel.
            Communication = new CbxParentCommunicationAdapter(component, new ModbusToCbxTransformer(deviceId, modbusByteStreamConverter));
        }

        #region Implementation of IParentCommunicationChannel

        public IParentCommunication Communication { get; private set; }

        public Cynorix.Communication.IScanning Scanning
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public Cynorix.Communication.ISubscription Subscription
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<BusCategory> SupportedProtocols { get; private set; }

        public bool UseSequentialCommunication
        {
            get
            {
                // Looked up through the component on each access, so a value set here is stored on
                // the parent channel and visible to its other users.
                return _component.ParentCommunicationChannel.UseSequentialCommunication;
            }
            set
            {
                _component.ParentCommunicationChannel.UseSequentialCommunication = value;
            }
        }
        #endregion
    }
}
