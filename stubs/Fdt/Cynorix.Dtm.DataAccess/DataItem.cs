// Stand-in for Cynorix.Dtm.DataAccess.DataItem, a class of the FDT 2 standard (only what the parts call).
using System.Runtime.Serialization;
namespace Cynorix.Dtm.DataAccess
{
    public abstract class DataItem
    {
        public DataItem(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Name { get; private set; }
        public string Id { get; private set; }
        public string Descriptor { get; set; }
        protected DataItem(string id, string name, string label)
        {
            Id = id;
            Name = name;
            Label = label;
        }

        [DataMember]
        public string Label { get; set; }
    }
}
