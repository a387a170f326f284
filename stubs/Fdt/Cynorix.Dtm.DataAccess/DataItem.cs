// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>Base of the data items a DTM offers.</summary>
    [DataContract]
    public abstract class DataItem
    {
        protected DataItem(string id, string name, string label)
        {
            Id = id;
            Name = name;
            Label = label;
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Label { get; set; }
    }
}
