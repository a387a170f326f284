// Stand-in for the DTM component runtime's DeviceTypeConfiguration: a device type of a device DTM, with its category, communication capability and classification.
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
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
