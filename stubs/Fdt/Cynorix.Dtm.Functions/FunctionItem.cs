// Stand-in for Cynorix.Dtm.Functions.FunctionItem, a class of the FDT 2 standard (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public abstract class FunctionItem
    {
        protected FunctionItem()
        {
        }

        protected FunctionItem(int functionId, string label, bool enabled, bool hidden)
        {
            FunctionId = functionId;
            Label = label;
            Enabled = enabled;
            Hidden = hidden;
        }

        [DataMember]
        public int FunctionId { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string Descriptor { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public bool Hidden { get; set; }
    }
}
