// Stand-in for the DTM component runtime's DeviceClassification: the domain and kind of device a device type stands for.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public class DeviceClassification
    {
        public enum ClassificationDomainId
        {
            Controller,
            Communication
        }

        public enum ClassificationId
        {
            CBX_Node,
            Adapter
        }

        public ClassificationDomainId DomainId { get; set; }

        public ClassificationId Id { get; set; }
    }
}
