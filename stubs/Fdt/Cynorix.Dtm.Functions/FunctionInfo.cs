// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
{

    /// <summary>A DTM's function menu.</summary>
    [DataContract]
    public class FunctionInfo
    {
        /// <summary>The function the frame starts when the DTM is opened.</summary>
        [DataMember]
        public int? DefaultFunctionId { get; set; }

        [DataMember]
        public FdtList<FunctionItem> FunctionItems { get; set; }
    }
}
