// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>A plain data item: readable and/or writable, with its data type.</summary>
    [DataContract]
    public class Data : DataItem
    {
        public Data(string id, string name, string label, bool isReadable, bool isWritable, DatatypeInfo datatypeInfo)
            : base(id, name, label)
        {
            IsReadable = isReadable;
            IsWritable = isWritable;
            DatatypeInfo = datatypeInfo;
        }

        [DataMember]
        public bool IsReadable { get; set; }

        [DataMember]
        public bool IsWritable { get; set; }

        [DataMember]
        public DatatypeInfo DatatypeInfo { get; set; }
    }
}
