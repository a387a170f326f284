// Stand-in for the FDT 2 standard's Cynorix.Dtm.Functions.FunctionArgument data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class FunctionArgument : FdtDatatype<FunctionArgument>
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
