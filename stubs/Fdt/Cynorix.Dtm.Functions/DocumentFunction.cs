// Stands in for the FDT 2 standard's DocumentFunction (Cynorix.Dtm.Functions): a document the DTM offers.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class DocumentFunction : FunctionItem
    {
        [DataMember]
        public Document Document { get; set; }
    }
}
