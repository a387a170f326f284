/*
 * Serializable response carrying a culture name. The private setter leaves it to the constructor,
 * or to the serializer, to set the name.
 */
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class ChangeCultureResponse : DtmResponseMessage
    {
        public ChangeCultureResponse(string cultureName)
        {
            CultureName = cultureName;
        }

        [DataMember]
        public string CultureName { get; private set; }
    }
}
