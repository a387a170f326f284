/*
 * One serializable diagnosis entry: a string Id and Group, label and body text, an active flag, an
 * optional configured StatusFlag, and the CommandItem list attached to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class DiagnosisItem
    {
        [DataMember]
        public IEnumerable<CommandItem> Commands { get; set; }

        [DataMember]
        public StatusFlag? ConfiguredStatusFlag { get; set; }

        [DataMember]
        public string Group { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string TextBody { get; set; }
    }
}
