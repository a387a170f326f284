// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{

    /// <summary>An entry of a DTM's function menu.</summary>
    [DataContract]
    public abstract class FunctionItem
    {
        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string Descriptor { get; set; }

        [DataMember]
        public bool Hidden { get; set; }
    }
}
