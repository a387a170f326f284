/*
 * Data-contract request carrying an OperationMode and a culture name as a string, plus the invoke
 * id that the constructor passes to RequestBase.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using System;

    using Cynorix.Dtm;
    using SydaRio.DtmManager.Gui;
    using System.Runtime.Serialization;

    [DataContract]
    public class InitializeDtmUiRequest : RequestBase
    {
        public InitializeDtmUiRequest(Guid invokeId) : base(invokeId)
        {
        }

        [DataMember]
        public OperationMode OperationMode { get; set; }

        [DataMember]
        public string CultureName { get; set; }
    }
}
