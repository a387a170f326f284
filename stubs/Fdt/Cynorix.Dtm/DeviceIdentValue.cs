// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Linq;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    /// <summary>
    /// An identification value of a device type: a fixed value or a list of patterns, labelled with the key
    /// (protocol-specific id) it is known by.
    /// </summary>
    [DataContract]
    public class DeviceIdentValue<T>
    {
        public DeviceIdentValue() { }

        public DeviceIdentValue(T value)
        {
            Value = value;
        }

        public DeviceIdentValue(FdtList<RegularExpression> regularExpressions)
        {
            RegularExpressions = regularExpressions;
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public T Value { get; set; }

        [DataMember]
        public FdtList<RegularExpression> RegularExpressions { get; set; }

        /// <summary>True when the scanned value equals the value or matches one of the patterns.</summary>
        public bool Matches(T scanned)
        {
            if (RegularExpressions != null && RegularExpressions.Count > 0)
                return RegularExpressions.Any(r => r.IsMatch(scanned?.ToString()));
            return Equals(Value, scanned);
        }
    }
}
