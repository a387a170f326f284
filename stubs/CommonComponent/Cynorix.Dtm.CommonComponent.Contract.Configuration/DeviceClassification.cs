// Stand-in for the DTM component runtime's DeviceClassification: the domain and kind of device a device type stands for.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>
    /// Holds a settable domain and id; the id constructor leaves DomainId at its default,
    /// Proprietary.
    /// </summary>
    public class DeviceClassification
    {
        public enum ClassificationDomainId
        {
            Proprietary,
            CommunicationDevice,
            Controller,
            Communication,
        }

        public enum ClassificationId
        {
            InputOutputModule,
            Router,
            CBX_Node,
            Adapter,
            Unknown,
            Measurement,
            Actuator,
            Converter,
            Gateway,
            Communication,
            Controller,
            Monitoring
        }

        public DeviceClassification()
        {
        }

        public DeviceClassification(ClassificationId id)
        {
            Id = id;
        }

        public ClassificationDomainId DomainId { get; set; }

        public ClassificationId Id { get; set; }
    }
}
