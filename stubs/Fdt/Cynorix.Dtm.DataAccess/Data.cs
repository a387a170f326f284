// Stand-in for Cynorix.Dtm.DataAccess.Data, a class of the FDT 2 standard (only what the parts call).
using Cynorix.Datatypes;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.DataAccess
{
    public class Data : DataItem
    {
        public Data(string id, string dataId, string name, bool readable, bool writable, DatatypeInfo datatypeInfo)
            : base(id, name)
        {
            DataId = dataId;
            Readable = readable;
            Writable = writable;
            DatatypeInfo = datatypeInfo;
        }

        public DatatypeInfo DatatypeInfo { get; private set; }
        public bool Writable { get; private set; }
        public bool Readable { get; private set; }
        public string DataId { get; private set; }
        public string DisplayFormat { get; set; }
        public bool IsChangeEnabled { get; set; }
        [DataMember]
        public bool IsReadable { get; set; }

        [DataMember]
        public bool IsWritable { get; set; }
    }
}
