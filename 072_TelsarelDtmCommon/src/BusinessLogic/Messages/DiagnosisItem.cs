/*
 * Data contract for one diagnosis entry: string Id and Label, an optional configured StatusFlag,
 * an IsActive flag, a Group name, a text body and the CommandItem entries attached to it, every
 * property serialized as a DataMember.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Cynorix.Dtm;

    [DataContract]
    public class DiagnosisItem
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public StatusFlag? ConfiguredStatusFlag { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public string Group { get; set; }

        [DataMember]
        public string TextBody { get; set; }

        [DataMember]
        public IEnumerable<CommandItem> Commands { get; set; }
    }
}
