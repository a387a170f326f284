// Stands in for the FDT 2 standard's Cynorix.Dtm.DeviceScanValue: one labelled value a DTM reports
// for a device found by an online scan (the label is the value's semantic id or its shown name).
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DeviceScanValue
    {
        public DeviceScanValue()
        {
        }

        public DeviceScanValue(string label, string value)
        {
            Label = label;
            Value = value;
        }

        [DataMember(IsRequired = true)]
        public string Label { get; set; }

        /// <summary>The protocol-specific key of the value: its label.</summary>
        public string Id
        {
            get { return Label; }
            set { Label = value; }
        }

        [DataMember]
        public string Value { get; set; }
    }
}
