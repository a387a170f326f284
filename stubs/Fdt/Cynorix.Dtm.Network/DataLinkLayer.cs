// Stand-in for Cynorix.Dtm.Network.DataLinkLayer, a data type of the FDT 2 standard: a data link layer a port offers.
using System;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class DataLinkLayer
    {
        public DataLinkLayer(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public string Name { get; private set; }
    }
}
