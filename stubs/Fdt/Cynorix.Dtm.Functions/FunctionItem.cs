using System.Runtime.Serialization;

// Stand-in for Cynorix.Dtm.Functions.FunctionItem, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Functions
{
    [DataContract]
    [KnownType(typeof(ExecutableFunction))]
    [KnownType(typeof(DocumentFunction))]
    [KnownType(typeof(FunctionGroup))]
    public abstract class FunctionItem
    {
        public string Label { get; set; }
        public string Descriptor { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public bool Hidden { get; set; }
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
    }
}
