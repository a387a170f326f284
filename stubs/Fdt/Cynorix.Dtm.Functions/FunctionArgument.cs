// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{

    /// <summary>A named value passed to or returned by a function.</summary>
    [DataContract]
    public class FunctionArgument
    {
        public FunctionArgument(string name, string value)
        {
            Name = name;
            Value = value;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
