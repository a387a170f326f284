/*
 * Data-contract response that carries back a string Id.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class SetControlDataResponse : DtmResponseMessage
    {
        [DataMember]
        public string Id { get; set; }

    }
}
