// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{

    /// <summary>A device type of a device DTM, with its category, communication capability and classification.</summary>
    public class DeviceTypeConfiguration : TypeConfiguration
    {
        public DeviceTypeConfiguration(DeviceTypeCategory deviceTypeCategory, IdentityInfo identity, DatasetFormatId datasetFormatId,
            BusCategory busCategory, CommunicationCapability communicationCapability, DeviceClassification deviceClassification)
            : base(identity, datasetFormatId, busCategory)
        {
            DeviceTypeCategory = deviceTypeCategory;
            CommunicationCapability = communicationCapability;
            DeviceClassification = deviceClassification;
        }

        public DeviceTypeCategory DeviceTypeCategory { get; }

        public CommunicationCapability CommunicationCapability { get; }

        public DeviceClassification DeviceClassification { get; }
    }
}
