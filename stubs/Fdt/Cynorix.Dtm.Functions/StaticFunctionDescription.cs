// Stands in for the FDT 2 standard's StaticFunctionDescription (Cynorix.Dtm.Functions): one function usable without a DTM instance.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class StaticFunctionDescription
    {
        [DataMember]
        public string Label { get; set; }
    }
}
