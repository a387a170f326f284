// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>The kind of device a device type stands for.</summary>
    public class DeviceClassification
    {
        public enum ClassificationId
        {
            Unknown,
            Measurement,
            Actuator,
            Converter,
            Gateway,
            Communication,
            Controller,
            Monitoring
        }

        public DeviceClassification(ClassificationId id)
        {
            Id = id;
        }

        public ClassificationId Id { get; }
    }
}
