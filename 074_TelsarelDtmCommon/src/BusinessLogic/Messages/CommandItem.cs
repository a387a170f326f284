/*
 * A serializable description of a command, with an integer Id, a Label and a Description.
 */
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class CommandItem
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Label { get; set; }
    }
}
