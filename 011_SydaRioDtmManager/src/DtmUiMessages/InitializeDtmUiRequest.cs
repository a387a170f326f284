/*
 * Serializable request, sent under an invoke id, to set up the DTM UI with an operation mode and a
 * culture name. Both are plain settable properties that keep their type defaults unless set.
 */
using SydaRio.DtmManager.DtmUiMessages;
using System;

using System.Runtime.Serialization;
using SydaRio.DtmManager.Gui;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class InitializeDtmUiRequest : RequestBase
    {
        // ---------------------------------------------------------------------------------------------

        public InitializeDtmUiRequest(Guid invokeId)
            : base(invokeId)
        {
        }

        // ---------------------------------------------------------------------------------------------

        [DataMember]
        public OperationMode OperationMode { get; set; }

        /// <summary>
        /// Null unless the sender sets it.
        /// </summary>
        [DataMember]
        public string CultureName { get; set; }
    }
}
