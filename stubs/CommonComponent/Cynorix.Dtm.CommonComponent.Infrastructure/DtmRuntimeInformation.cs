// Stand-in for the DTM component runtime's information about a DTM instance: its system tag,
// online state and the device types of its catalogue entry.
using System;
using System.Collections.Generic;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class DtmRuntimeInformation : IDtmRuntimeInformation
    {
        private readonly Dictionary<string, ITypeConfiguration> _deviceTypes = new Dictionary<string, ITypeConfiguration>();

        public DtmRuntimeInformation(Guid dtmSystemTag, string activeDeviceType, ITypeConfiguration activeDeviceTypeConfiguration)
        {
            DtmSystemTag = dtmSystemTag;
            ActiveDeviceType = activeDeviceType;
            _deviceTypes.Add(activeDeviceType, activeDeviceTypeConfiguration);
        }

        public Guid DtmSystemTag { get; private set; }

        public OnlineState DtmOnlineState { get; set; }

        public string ActiveDeviceType { get; private set; }

        /// <summary>Gets or sets the label the frame shows for this DTM instance.</summary>
        public string DtmSystemGuiLabel { get; set; }

        /// <summary>Gets or sets the folder the DTM's files (e.g. its data files) are installed in.</summary>
        public string DtmRootPath { get; set; }

        public ITypeConfiguration GetDeviceType(string deviceType)
        {
            return _deviceTypes[deviceType];
        }
    }
}
