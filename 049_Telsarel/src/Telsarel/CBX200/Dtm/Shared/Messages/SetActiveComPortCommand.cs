/*
 * Declares a data-contract request carrying a COM port number as text, built from an invoke id,
 * plus an empty matching response type.
 */
using System;
using System.Runtime.Serialization;
using SydaRio.DtmManager.DtmUiMessages;
using Cynorix.Dtm;

namespace Telsarel.CBX200.Dtm.Shared.Messages
{
    [DataContract]
    public class SetActiveComPortRequest : RequestBase
    {
        public SetActiveComPortRequest(Guid invokeId) : base(invokeId) { }

        /// <summary>
        /// Only members marked DataMember are serialized with the request.
        /// </summary>
        [DataMember]
        public string ComPortNumber { get; set; }
    }

    public class SetActiveComPortResponse : DtmResponseMessage { }
}
