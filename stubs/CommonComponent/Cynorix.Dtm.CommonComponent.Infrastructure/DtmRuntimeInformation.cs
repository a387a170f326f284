// Stand-in for the DTM component runtime's information about a DTM instance: its system tag,
// online state and the device types of its catalogue entry.
using System;
using System.Collections.Generic;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using System.Linq;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    /// <summary>
    /// The runtime's record of a DTM instance: identity, device types (from the DTM's configuration),
    /// the active one, and the states the runtime moves it through.
    /// </summary>
    public class DtmRuntimeInformation : IDtmRuntimeInformation
    {
        private readonly IEnumerable<ITypeConfiguration> _deviceTypes;

        public DtmRuntimeInformation(IdentityInfo dtmIdentity, IEnumerable<ITypeConfiguration> deviceTypes, Guid activeDeviceType, UserInfo userInfo)
        {
            DtmIdentity = dtmIdentity;
            _deviceTypes = deviceTypes;
            ActiveDeviceType = activeDeviceType;
            UserInfo = userInfo;
            DtmSystemTag = Guid.NewGuid();
            DtmSystemGuiLabel = dtmIdentity?.Name;
        }

        /// <summary>An instance of a single device type, named by its system tag.</summary>
        public DtmRuntimeInformation(Guid dtmSystemTag, string dtmSystemGuiLabel, ITypeConfiguration activeDeviceTypeConfiguration)
            : this(null, new[] { activeDeviceTypeConfiguration }, activeDeviceTypeConfiguration.Identity.Id, null)
        {
            DtmSystemTag = dtmSystemTag;
            DtmSystemGuiLabel = dtmSystemGuiLabel;
        }

        public Guid ActiveDeviceType { get; }

        public ITypeConfiguration GetDeviceType(Guid deviceTypeId) => _deviceTypes.FirstOrDefault(t => t.Identity.Id == deviceTypeId);

        public Guid DtmSystemTag { get; set; }

        public string DtmSystemGuiLabel { get; set; }

        public IdentityInfo DtmIdentity { get; }

        public OnlineState DtmOnlineState { get; set; } = OnlineState.NotConnectedStandby;

        public DtmState DtmState { get; set; } = DtmState.Created;

        public UserInfo UserInfo { get; set; }

        public string DtmRootPath { get; set; }
    }
}
