/*
 * Serializable request carrying a culture name. The name can be set only through the constructor,
 * and it is not checked here.
 */
using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class ChangeCultureRequest : RequestBase
    {
        [DataMember]
        public string CultureName { get; private set; }

        public ChangeCultureRequest(Guid invokeId, string cultureName)
            : base(invokeId)
        {
            CultureName = cultureName;
        }
    }
}
