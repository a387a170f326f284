/*
 * Request derived from RequestBase that carries a list of parameter names as strings, next to the
 * invoke Guid it passes to the base constructor.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using SydaRio.DtmManager.DtmUiMessages;

    [DataContract]
    public class InitOnlineUiRequest : RequestBase
    {
        public InitOnlineUiRequest(
            Guid invokeId,
            IEnumerable<string> requiredParameters) :
            base(invokeId)
        {
            RequiredParameters = requiredParameters;
        }

        /// <summary>
        /// IsRequired makes deserialization fail when this member is absent; its setter is public,
        /// so the list can be replaced after construction.
        /// </summary>
        [DataMember(IsRequired = true)]
        public IEnumerable<string> RequiredParameters { get; set; }
    }
}
