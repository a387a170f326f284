// Stands in for the FDT 2 standard's Cynorix.Dtm.DeviceIdentValue<T>: one value of a device's
// identity as a DTM declares it, with the semantic id it is known by.
using System.Linq;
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

        public DeviceIdentValue(FdtList<RegularExpression> regularExpressions)
        {
            RegularExpressions = regularExpressions;
        }

        public DeviceIdentValue(string semanticId, T value)
        {
            SemanticId = semanticId;
            Value = value;
        }

        [DataMember]
        public FdtList<RegularExpression> RegularExpressions { get; set; }

        [DataMember]
        public string SemanticId { get; set; }

        /// <summary>The key (protocol-specific id) the value is known by: the semantic id.</summary>
        public string Id
        {
            get { return SemanticId; }
            set { SemanticId = value; }
        }

        [DataMember]
        public T Value { get; set; }

        /// <summary>True when the scanned value equals the value or matches one of the patterns.</summary>
        public bool Matches(T scanned)
        {
            if (RegularExpressions != null && RegularExpressions.Count > 0)
                return RegularExpressions.Any(r => r.IsMatch(scanned?.ToString()));
            return Equals(Value, scanned);
        }
    }
}
