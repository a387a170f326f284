// Stands in for the FDT 2 standard's Cynorix.Dtm.DeviceIdentValue<T>: one value of a device's
// identity as a DTM declares it, with the semantic id it is known by.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DeviceIdentValue<T>
    {
        public DeviceIdentValue()
        {
        }

        public DeviceIdentValue(T value)
        {
            Value = value;
        }

        public DeviceIdentValue(string semanticId, T value)
        {
            SemanticId = semanticId;
            Value = value;
        }

        /// <summary>A value given as patterns: an identity value matches when it matches one of them.</summary>
        public DeviceIdentValue(FdtList<RegularExpression> regularExpressions)
        {
            RegularExpressions = regularExpressions;
        }

        [DataMember]
        public FdtList<RegularExpression> RegularExpressions { get; set; }

        [DataMember]
        public string SemanticId { get; set; }

        [DataMember]
        public T Value { get; set; }
    }
}
