// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{
    /// <summary>A value passed to or returned by a function, by its position (id).</summary>
    [DataContract]
    public class FunctionArgument
    {
        public FunctionArgument(int id, string value)
        {
            Id = id;
            Value = value;
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
