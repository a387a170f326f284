// Stands in for the FDT 2 standard's FunctionItem (Cynorix.Dtm.Functions): base of the entries of a DTM's function list.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    [KnownType(typeof(ExecutableFunction))]
    [KnownType(typeof(DocumentFunction))]
    [KnownType(typeof(FunctionGroup))]
    public abstract class FunctionItem
    {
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
