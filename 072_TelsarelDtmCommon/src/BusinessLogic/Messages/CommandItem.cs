/*
 * Data contract for one command with a numeric Id, a Label and a Description, all serialized as
 * DataMembers.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Runtime.Serialization;

    [DataContract]
    public class CommandItem
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
