// Stands in for the FDT 2 standard's Cynorix.Dtm.DeviceIdentValue<T>: one value of a device's
// identity as a DTM declares it, with the label it is shown under.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DeviceIdentValue<T>
    {
        public DeviceIdentValue(T value)
        {
            Value = value;
        }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public T Value { get; set; }
    }
}
