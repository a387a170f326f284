// Stand-in for the FDT 2 standard's UiFunction: a user interface function item offered by a DTM.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class UiFunction : FdtDatatype<UiFunction>
    {
        public UiFunction()
        {
        }

        public UiFunction(int functionId, string label, bool enabled, bool hidden)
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
        public bool Enabled { get; set; }

        [DataMember]
        public bool Hidden { get; set; }
    }
}
