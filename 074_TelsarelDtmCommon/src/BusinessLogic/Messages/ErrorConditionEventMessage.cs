/*
 * Event message reporting whether an error state is active, with a heading and description text;
 * all its properties are publicly settable.
 */
using System.Runtime.Serialization;

using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class ErrorConditionEventMessage : DtmEventMessage
    {
        [DataMember]
        public string ErrorDescription { get; set; }

        [DataMember]
        public string ErrorHeading { get; set; }

        [DataMember]
        public bool IsInErrorState { get; set; }
    }
}
